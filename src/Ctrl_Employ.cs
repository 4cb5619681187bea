/*
 * Runs the employment screen. On first start it builds one node per row of an employment table and
 * sizes the scrolling content. Each open pairs those nodes with the player's saved records in
 * GData.employlist. A click on a node stores that node in indexEmploy, then either opens the hero
 * chooser or asks the server to end the job, directly or after a rewarded video. Picking a hero
 * sends request 1501 for the stored node, and ending a job sends 1502. indexEmploy is the shared
 * state that links a click to the server callback that arrives later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using IEnumerator = System.Collections.IEnumerator;
using System.Collections.Generic;

namespace hotfix
{
    public class Ctrl_Employ : ViewBase
    {
        /// <summary>
        /// Built only in formatEmploy, one node per table row, and never cleared; Update forwards
        /// the frame tick to each node.
        /// </summary>
        public List<Ctrl_EmployNode> nodelist = new List<Ctrl_EmployNode>();
        /// <summary>
        /// Rebuilt on every openHeroview call; the old nodes are destroyed first so their
        /// GameObjects do not pile up under Content1.
        /// </summary>
        public List<Ctrl_EmployHeroNode> heronodelist = new List<Ctrl_EmployHeroNode>();
        /// <summary>
        /// Set by nodeclick before any chooser or end request, so openHeroview, heronodeClick and
        /// dagongEnd act on the last clicked node.
        /// </summary>
        private Ctrl_EmployNode indexEmploy;//当前选取雇佣位置

        public ScrollRect ScrollViewEvo { get; set; }
        public GameObject Content { get; set; }
        public GameObject ChooseHero { get; set; }
        public Button Buttonclose { get; set; }
        public Button ButtonCloseHero { get; set; }
        public ScrollRect ScrollView1 { get; set; }
        public GameObject Content1 { get; set; }
        public Text Texttitle1 { get; set; }

        public override void init()
        {
            this.layer = 3;
            this.name = "Ctrl_Employ";
            this.bag = "viewemploy";
            this.prefab = "View_Employ";
        }

        protected override void Start()
        {
            Buttonclose.onClick.AddListener(closeclick);
            ButtonCloseHero.onClick.AddListener(closeHeroclick);
            // formatEmploy adds nodes without clearing nodelist, so it runs here instead of in
            // onOpen; onOpen only refreshes data on the nodes that already exist.
            formatEmploy();
        }

        protected override void onOpen()
        {
            formatEmployData();
            Logic_HongDian.newEmploy = false;
            // The chooser panel is hidden and the scroll is reset, so each open starts at the
            // first node with no hero list showing.
            ChooseHero.SetActive(false);
            ScrollViewEvo.horizontalNormalizedPosition = 0;
        }

        protected override void Update(float deltaTime)
        {
            for (int i = 0; i < nodelist.Count; i++)
            {
                nodelist[i].Update();
            }
        }

        void formatEmploy()
        {
            // Rows are cast with as and added in table order, so node order on screen follows the
            // table.
            List<TableBase> tablist = TableData.getTableList("113985d3ae8da82c68f1cc0dbf2cfc7e");
            List<Table_Employ> emuktables = new List<Table_Employ>();
            for (int i = 0; i < tablist.Count; i++)
            {
                emuktables.Add(tablist[i] as Table_Employ);
            }
            for (int i = 0; i < emuktables.Count; i++)
            {
                Ctrl_EmployNode node = new Ctrl_EmployNode();
                GameObject go = Res.getGameObject("viewemploy", "View_EmployNode");
                go.transform.SetParent(Content.transform);
                go.transform.localScale = Vector3.one;
                node.Start(go, nodeclick);
                node.setTable(emuktables[i]);

                nodelist.Add(node);
            }

            // Content is 161 wide per node but never narrower than the view width minus 140. For
            // example, 4 nodes give 644, and with FView.w at 1280 the minimum of 1140 wins.
            float gwidth = FView.w - 140;
            Vector2 size = Vector2.zero;
            size.x = nodelist.Count * 161;
            size.y = 270;
            if (size.x < gwidth) size.x = gwidth;
            Content.GetComponent<RectTransform>().sizeDelta = size;
        }

        void formatEmployData()
        {
            for (int i = 0; i < nodelist.Count; i++)
            {
                Ctrl_EmployNode node = nodelist[i];
                SData_Employ data = null;
                // Linear search for the saved record whose TID matches the node's tid. The first
                // match wins, and a slot with no record passes null to setData.
                for (int j = 0; j < GData.employlist.Count; j++)
                {
                    if (GData.employlist[j].TID == node.tid)
                    {
                        data = GData.employlist[j];
                        break;
                    }
                }
                node.setData(data);
            }
        }

        //value 1打工详情 2 打工结束(通用) 3打工结束(广告)
        void nodeclick(Ctrl_EmployNode enode, int value)
        {
            // Stored before branching so the video callback, which runs later, still knows which
            // node to end.
            indexEmploy = enode;
            if (value == 1)
            {
                openHeroview();
            }
            else if (value == 2)
            {
                dagongEnd(0);
            }
            else if (value == 3)
            {
                // The end request with value 1 is sent only when the video result r is 0. Any
                // other result leaves the job running.
                SDK.rewardVideo(103, (r) =>
                {
                    if (r == 0)
                    {
                        dagongEnd(1);
                    }
                });   
            }
        }

        /// <summary>
        /// 打开英雄界面
        /// </summary>
        void openHeroview()
        {
            for (int i = 0; i < heronodelist.Count; i++)
            {
                heronodelist[i].destroy();
            }
            heronodelist.Clear();
            // The title shows the equipment level that the selected node's table requires. The
            // same value is passed to each hero node, which decides whether that hero can be
            // picked.
            Texttitle1.text = "雇佣条件：装备等级" + indexEmploy.table.EquipNeed.ToString();
            // One node is made for every entry in GData.playerlist, including heroes who are
            // already working; the hero node hides its button for those.
            for (int i = 0; i < GData.playerlist.Count; i++)
            {
                Ctrl_EmployHeroNode node = new Ctrl_EmployHeroNode();
                GameObject go = Res.getGameObject("viewemploy", "View_EmployHeroNode");
                go.transform.SetParent(Content1.transform);
                go.transform.localScale = Vector3.one;
                node.Start(go, indexEmploy.table.EquipNeed, heronodeClick);
                node.setData(GData.playerlist[i]);

                heronodelist.Add(node);
            }


            // Same sizing rule as formatEmploy, with 70 per hero and a minimum of the view width
            // minus 260. For example, 10 heroes give 700.
            float gwidth = FView.w - 260;
            Vector2 size = Vector2.zero;
            size.x = heronodelist.Count * 70;
            size.y = 110;
            if (size.x < gwidth) size.x = gwidth;
            Content1.GetComponent<RectTransform>().sizeDelta = size;
            ChooseHero.SetActive(true);
            ScrollView1.horizontalNormalizedPosition = 0;
        }

        /// <summary>
        /// 选择英雄位子
        /// </summary>
        /// <param name="player"></param>
        void heronodeClick(SData_Player player)
        {
            // The node is copied into a local so the HTTP callback acts on the node chosen now,
            // even if indexEmploy changes before the reply arrives.
            Ctrl_EmployNode en = indexEmploy;
            WWWForm rform = new WWWForm();
            rform.AddField("employid", en.data.UID);
            rform.AddField("playerid", player.UID);
            Http.send(1501, rform, (ret, data) =>
            {
                if (ret == (int)ERROR.OK)
                {
                    // Local state changes only after the server reports OK. The node starts its
                    // job and the hero is marked as working, so later choosers show that hero as
                    // busy.
                    en.startEmploy(player.UID);
                    player.working = 1;
                    MsgManager.addMsg("开始打工");
                    ChooseHero.SetActive(false);
                }
            });
        }

        /// <summary>
        /// 打工结束
        /// </summary>
        void dagongEnd(int value)
        {
            // Captured locally for the same reason as in heronodeClick, so the callback ends the
            // node that was clicked.
            Ctrl_EmployNode en = indexEmploy;
            // The hero is resolved from the record's PlayerID before sending. It may be null,
            // which the callback checks before clearing working.
            SData_Player player = GData.GetPlayer(en.data.PlayerID);
            WWWForm rform = new WWWForm();
            rform.AddField("employid", en.data.UID);
            // cjjs carries 0 for a plain end and 1 for an end after a watched video, as nodeclick
            // passes them.
            rform.AddField("cjjs", value);
            Http.send(1502, rform, (ret, data) =>
            {
                if (ret == (int)ERROR.OK)
                {
                    en.endEmploy();
                    if (player != null)
                        player.working = 0;
                    MsgManager.addMsg("结束打工");
                    FSound.playSound("sound", "DGLQJBSY");
                }
            });
        }

        void closeclick()
        {
            FSound.playSound("sound", "soundbtn1");
            close();
            // Closing this screen returns to the home view.
            FView.open("Ctrl_Home");
        }

        void closeHeroclick()
        {
            // Only hides the chooser. The hero nodes stay until the next openHeroview destroys
            // them.
            ChooseHero.SetActive(false);
        }
    }
}
