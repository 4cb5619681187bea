/*
 * Shows a horizontal list of role nodes and a detail panel for the role currently selected.
 * formatJob builds the nodes once and gives each one nodeclick as its click callback. nodeclick
 * looks the role up in GData.playerlist and stores the result in useplayer and usetable;
 * changeIndexNode then turns that choice into the description, the skill icon and the set of
 * visible buttons. onOpen refreshes each node's locked or unlocked look and reselects the stored
 * role. The info and start buttons copy useplayer into GData.useRole, close this view and open the
 * next one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

namespace hotfix {
    public class Ctrl_Job : ViewBase {
        /// <summary>
        /// The owned player record for the selected role, or null while that role is still locked;
        /// only nodeclick sets it.
        /// </summary>
        private SData_Player useplayer = null;
        /// <summary>
        /// The table row of the selected role, set by nodeclick whether or not the role is owned.
        /// </summary>
        private Table_Player usetable = null;
        public UnityEngine.UI.Text Textuse
        {
            get; set;
        }
        public UnityEngine.UI.Button ButtonInfo {
            get; set;
        }
        public UnityEngine.UI.Button ButtonStart {
            get; set;
        }
        public UnityEngine.UI.Button Buttonjiesuo {
            get; set;
        }
        public UnityEngine.UI.Button Buttonclose {
            get; set;
        }
        public UnityEngine.RectTransform Viewport
        {
            get; set;
        }
        public UnityEngine.UI.ScrollRect ScrollViewJob
        {
            get; set;
        }
        public UnityEngine.GameObject Content
        {
            get; set;
        }
        /// <summary>
        /// Holds one node per shown role, in the order formatJob created them; nothing here clears
        /// it.
        /// </summary>
        public List<Ctrl_JobNode> nodelist = new List<Ctrl_JobNode>();
        public UnityEngine.UI.Image ImageBack {
            get; set;
        }
        public UnityEngine.UI.Image Imageskill {
            get; set;
        }
        public UnityEngine.UI.Image Image_jb {
            get; set;
        }
        public UnityEngine.UI.Text Textjb {
            get; set;
        }

        public override void init()
        {
            layer = 3;
            name = "Ctrl_Job";
            bag = "viewjob";
            prefab = "View_Job";
        }
        protected override void Start()
        {
            //按钮点击事件
            ButtonInfo.onClick.AddListener(infoclick);
            ButtonStart.onClick.AddListener(startclick);
            Buttonjiesuo.onClick.AddListener(jiesuoclick);
            Buttonclose.onClick.AddListener(closeclick);
            // formatJob has to run first, because the selection that follows reads nodelist[0],
            // which only exists once the nodes are built.
            formatJob();
            //打开后根据数据调整
            nodeclick(nodelist[0].table);
        }

        protected override void onOpen()
        {
            // Nodes are refreshed first so that an unlock done by jiesuoclick, which calls onOpen,
            // shows up on the node.
            for (int i = 0; i < this.nodelist.Count; i++)
            {
                this.nodelist[i].updateOpenstate();
            }
            // Reselects the stored role. An owned role re-reads its row through initTable, and a
            // locked role reuses usetable. With neither set, the current selection is left
            // unchanged.
            if (useplayer != null)
            {
                this.useplayer.initTable();
                nodeclick(useplayer.table);
            }
            else if (usetable!=null)
            {
                nodeclick(usetable);
            }
            // Every open scrolls the list back to its left end.
            this.ScrollViewJob.horizontalNormalizedPosition = 0.0f;
        }
        /// <summary>
        /// 创建职业列表
        /// </summary>
        private void formatJob()
        {
            List<TableBase> list = TableData.getTableList("636da1d35e805b00eae0fcd8333f9234");
            //生成可用职业表
            List<Table_Player> useJoblist = new List<Table_Player>();
            // Both branches start at index 1, so the first row of the table list is never shown.
            // With bagtype 1 all remaining rows are used; otherwise rows whose IsTestMode is not 0
            // are left out.
            if (GameCommon.bagtype == 1) {
                for (int i = 1; i < list.Count; i++) {
                    useJoblist.Add(list[i] as Table_Player);
                }
            }
            else {
                for (int i = 1; i < list.Count; i++)
                {
                    Table_Player table = list[i] as Table_Player;
                    if (table.IsTestMode == 0) useJoblist.Add(table);
                }
            }
            for (int i = 0; i < useJoblist.Count; i++)
            {
                Ctrl_JobNode ctrl = new Ctrl_JobNode();
                // Each node gets its own View_JobNode object under Content, and its scale is reset
                // to one after parenting.
                GameObject go = Res.getGameObject("viewjob", "View_JobNode");
                go.transform.SetParent(this.Content.transform);
                go.transform.localScale = Vector3.one;
                ctrl.Start(go, nodeclick);
                ctrl.setData(useJoblist[i]);
                this.nodelist.Add(ctrl);
            }
            // Content is 87 units wide per node and 180 high, but never narrower than FView.w
            // minus 64. For example, 10 nodes give 870; if FView.w is 1280, the minimum of 1216 is
            // used instead.
            float w = FView.w - 64;
            Vector2 csize = Vector2.zero;
            csize.x = (nodelist.Count) * 87;
            csize.y = 180;
            if (csize.x < w) csize.x = w;
            this.Content.GetComponent<RectTransform>().sizeDelta = csize;
        }
        /// <summary>
        /// 角色节点选择点击
        /// </summary>
        /// <param name="table"></param>
        private void nodeclick(Table_Player table)
        {
            SData_Player player = null;
            // This is a linear search by table ID, and the first match in GData.playerlist wins.
            // If nothing matches, player stays null, which means the role is not owned.
            for (int i = 0; i < GData.playerlist.Count; i++)
            {
                if (GData.playerlist[i].TID == table.ID)
                {
                    player = GData.playerlist[i];
                    break;
                }
            }
            this.useplayer = player;
            this.usetable = table;
            if (player != null)
            {
                changeIndexNode(table, true);
            }
            else
            {
                changeIndexNode(table, false);
            }
        }
        /// <summary>
        /// 角色选择点击后变化
        /// </summary>
        /// <param name="table"></param>
        private void changeIndexNode(Table_Player table, bool isopen)
        {
            //选中框改变
            for (int i = 0; i < this.nodelist.Count; i++)
            {
                // Every node compares its own ID with table.ID, so only a matching node shows its
                // frame and plays its animation.
                this.nodelist[i].setXZ(table.ID);
            }
            //说明改变
            this.Textuse.text = table.Describe;
            //技能
            string[] skills = table.Skills.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            // Skills is a '|'-separated list of IDs with empty parts dropped, and only the first
            // ID sets the icon and background; for example, "12|15" uses skill 12. If there are no
            // IDs or no matching skill row, the previous sprites stay.
            if (skills.Length > 0)
            {
                Table_Skill1 skillTable = TableData.getTableData("2ea92115ce8aa874eb6374a5f62c5b48", Convert.ToInt32(skills[0])) as Table_Skill1;
                if (skillTable != null)
                {
                    this.Imageskill.sprite = Res.getSprite("viewcoms", skillTable.Icon);
                    this.ImageBack.sprite = Res.getSprite("viewcoms", "skillback" + skillTable.BackColor.ToString());
                }
            }


            //按钮切换
            if (isopen)
            {
                // An owned role shows the info and start buttons. A locked role shows the unlock
                // button, the price image and OpenkPrice as text.
                this.ButtonInfo.gameObject.SetActive(true);
                this.ButtonStart.gameObject.SetActive(true);
                this.Buttonjiesuo.gameObject.SetActive(false);
                this.Image_jb.gameObject.SetActive(false);
            }
            else{
                this.ButtonInfo.gameObject.SetActive(false);
                this.ButtonStart.gameObject.SetActive(false);
                this.Buttonjiesuo.gameObject.SetActive(true);
                this.Image_jb.gameObject.SetActive(true);
                this.Textjb.text = table.OpenkPrice.ToString();
            }
        }
        private void infoclick()
        {
            FSound.playSound("sound", "soundbtn1");
            //查看属性
            GData.useRole = this.useplayer;
            //打开前说明装备模式
            Ctrl_Equip.openType = 2;
            // This view closes before Ctrl_Equip opens. By then openType is already 2 and
            // GData.useRole holds the selected record.
            close();
            FView.open("Ctrl_Equip");
        }
        private void startclick()
        {
            FSound.playSound("sound", "soundbtn1");
            // GData.useRole is the value that Ctrl_LevelInfo checks and sends as playerid when a
            // battle starts.
            GData.useRole = this.useplayer;
            close();
            FView.open("Ctrl_Level");
        }
        //解锁角色
        private void jiesuoclick()
        {
            // Gold is checked locally before anything is sent, and a shortage only shows a
            // message.
            if (this.usetable.OpenkPrice > GData.user.gold)
            {
                MsgManager.addMsg("金币不足");
                return;
            }
            WWWForm dic = new WWWForm();
            dic.AddField("id", this.usetable.ID);
            // Request 1601 carries the role's table ID, and only reply code 0 is acted on. At that
            // point useplayer is still null, so onOpen calls nodeclick(usetable). That searches
            // GData.playerlist again and switches to the owned layout if the role is now listed.
            Http.send(1601, dic, (int ret, JsonData data) =>
            {
                if (ret == 0)
                {
                    onOpen();
                    MsgManager.addMsg("角色" + this.usetable.Name + "已解锁！");
                    FSound.playSound("sound", "soundqianghua");
                    // Event 6 is reported with a one-element list holding the unlocked role's ID.
                    Logic_NewPlayerReward.changeEvent(6, new List<int>() { this.usetable.ID });
                }
            }, 0);
        }
        /// <summary>
        /// 点击关闭按钮
        /// </summary>
        private void closeclick() {
            FSound.playSound("sound", "soundbtn1");
            // Closing always goes back to Ctrl_Home.
            close();
            FView.open("Ctrl_Home");
        }

    }
}
