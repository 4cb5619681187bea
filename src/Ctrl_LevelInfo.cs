/*
 * A details panel for the map in GData.useLevel, filled from that map's table row on every open.
 * The start button checks that both a map and a role are chosen and that GData.user.energy covers
 * the map's cost, then sends the map and player IDs to the server. When the reply arrives, the
 * handler closes this view, the level list and Ctrl_Black, subtracts the cost locally, counts the
 * entry and opens Ctrl_Battle.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

namespace hotfix {
    public class Ctrl_LevelInfo : ViewBase
    {
        public Table_Map tableMap;
        public UnityEngine.UI.ToggleGroup GroupToggle
        {
            get; set;
        }
        public UnityEngine.UI.Toggle Toggle1
        {
            get; set;
        }
        public UnityEngine.UI.Toggle Toggle2
        {
            get; set;
        }
        public UnityEngine.UI.Toggle Toggle3
        {
            get; set;
        }
        public UnityEngine.UI.Button ButtonStart {
            get; set;
        }
        public UnityEngine.UI.Button Image_back {
            get; set;
        }
        public UnityEngine.UI.Text Texttitle {
            get; set;
        }
        public UnityEngine.UI.Image ImageIcon
        {
            get; set;
        }
        public UnityEngine.UI.Image ImageBoss
        {
            get; set;
        }
        public UnityEngine.UI.Text Textv1
        {
            get; set;
        }
        public UnityEngine.UI.Text Textv2
        {
            get; set;
        }
        public UnityEngine.UI.Text Textv4
        {
            get; set;
        }
        public UnityEngine.UI.Text Texttili
        {
            get; set;
        }
        public UnityEngine.UI.Text Textdes
        {
            get; set;
        }
        public UnityEngine.UI.Image Image_content
        {
            get; set;
        }
        public UnityEngine.UI.Image ImageBoss1
        {
            get; set;
        }
        public UnityEngine.UI.Image ImageBoss2
        {
            get; set;
        }
        public UnityEngine.UI.Image ImageBoss3
        {
            get; set;
        }
        public UnityEngine.UI.Image ImageBoss4
        {
            get; set;
        }
        public UnityEngine.UI.Image ImageBoss5
        {
            get; set;
        }
        public UnityEngine.UI.Image ImageBoss6
        {
            get; set;
        }
        /// <summary>
        /// The energy cost of the current map. It is 5 until onOpen copies MapTili from a found
        /// row, and it keeps the previous value when no row is found.
        /// </summary>
        int usetili = 5;
        public override void init()
        {
            layer = 6;
            name = "Ctrl_LevelInfo";
            bag = "viewlevel";
            prefab = "View_LevelInfo";
        }
        protected override void Start()
        {
            //按钮点击事件
            ButtonStart.onClick.AddListener(startclick);
            Image_back.onClick.AddListener(closeclick);
        }

        protected override void onOpen()
        {
            this.Image_content.transform.localScale = Vector3.one;
            // The row is found by the TID of GData.useLevel, which Ctrl_Level sets before opening
            // this view. If there is no row, all texts and images stay as they were.
            Table_Map map = TableData.getTableData("46f3ea056caa3126b91f3f70beea068c", GData.useLevel.TID) as Table_Map;
            if(map!=null)
            {
                this.Texttitle.text = map.Name;
                this.Textdes.text = map.Describe;
                // Shows remaining entries over the total; for example, MapCount 5 with count 2
                // gives "3/5". A MapCount of 0 or less shows the unlimited label instead.
                if (map.MapCount > 0)
                {
                    this.Textv1.text = (map.MapCount - GData.useLevel.count)+"/" + map.MapCount;
                }
                else
                {
                    this.Textv1.text = "无限";
                }
                this.Textv2.text = map.Element;
                this.Texttili.text = map.MapTili.ToString();
                this.Textv4.text = map.DLJCDJ;
                this.ImageIcon.sprite = Res.getSprite("viewlevel", map.Icon);
                if (map.BossIcon != "")
                {
                    this.ImageBoss.gameObject.SetActive(true);
                    this.ImageBoss.sprite = Res.getSprite("ysmonster", map.BossIcon);
                }
                else
                {
                    this.ImageBoss.gameObject.SetActive(false);
                }
                usetili = map.MapTili;
                // Shows one boss image per boss, up to six; for example, BossCount 3 shows
                // ImageBoss1 to ImageBoss3 and hides the rest.
                this.ImageBoss1.gameObject.SetActive(map.BossCount > 0);
                this.ImageBoss2.gameObject.SetActive(map.BossCount > 1);
                this.ImageBoss3.gameObject.SetActive(map.BossCount > 2);
                this.ImageBoss4.gameObject.SetActive(map.BossCount > 3);
                this.ImageBoss5.gameObject.SetActive(map.BossCount > 4);
                this.ImageBoss6.gameObject.SetActive(map.BossCount > 5);
            }
        }
        private void closeclick()
        {
            close();
        }

        /// <summary>
        /// 开始游戏按钮!!!!
        /// </summary>
        private void startclick()
        {
            FSound.playSound("sound", "soundbtn1");
            // A missing map or role only logs and returns, and too little energy shows a message;
            // in none of these cases is a request sent.
            if (GData.useLevel == null)
            {
                UnityEngine.Debug.Log("level null");
                return;
            }
            if (GData.useRole == null)
            {
                UnityEngine.Debug.Log("role null");
                return;
            }
            if (GData.user.energy < usetili)
            {
                MsgManager.addMsg("体力不足！");
                return;
            }
            WWWForm data = new WWWForm();
            data.AddField("mapid", GData.useLevel.UID);
            data.AddField("playerid", GData.useRole.UID);

            // In the reply, the cost is subtracted from the local user's energy and mapInCount
            // goes up by one. Ctrl_Black and Ctrl_Level are closed before Ctrl_Battle opens.
            Http.send(1102, data, (int ret, JsonData data2)=>{
                close();
                GData.user.energy -= usetili;
                GData.user.mapInCount++;
                FView.close("Ctrl_Black");
                FView.close("Ctrl_Level");
                FView.open("Ctrl_Battle");
            }, 0);

        }
    }
}
