/*
 * A map selection view with three tabs. indexType holds the current tab and is reset to 1 on each
 * open. formatLevel filters the map table by that type and reuses the node list, creating or
 * destroying nodes until there is one per map, then refreshes each node's data and lock state. A
 * node click looks the map up in GData.maplist; if it is there, the map goes into GData.useLevel
 * and Ctrl_LevelInfo opens and reads it. Tab clicks rebuild the list and swap sprites, but the red
 * dots keep the state set on open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

namespace hotfix {
    public class Ctrl_Level : ViewBase {
        public List<Ctrl_LevelNode> nodelist = new List<Ctrl_LevelNode>();
        /// <summary>
        /// The current tab, 1 to 3, which is compared against Table_Map.MapType.
        /// </summary>
        private int indexType = 1;
        public RectTransform Viewport
        {
            get; set;
        }
        public UnityEngine.UI.ScrollRect ScrollViewMap
        {
            get; set;
        }
        public UnityEngine.GameObject Content
        {
            get; set;
        }
        public UnityEngine.UI.Button Buttonclose {
            get; set;
        }
        public UnityEngine.UI.Button Button1 {
            get; set;
        }
        public UnityEngine.UI.Button Button2 {
            get; set;
        }
        public UnityEngine.UI.Button Button3 {
            get; set;
        }

        public UnityEngine.GameObject View_HongDian1 {
            get; set;
        }

        public UnityEngine.GameObject View_HongDian2
        {
            get; set;
        }

        public UnityEngine.GameObject View_HongDian3
        {
            get; set;
        }

        /// <summary>
        /// Button images are cached in Start so changeButton can swap sprites without looking them
        /// up each time.
        /// </summary>
        public UnityEngine.UI.Image btnimage1;
        public UnityEngine.UI.Image btnimage2;
        public UnityEngine.UI.Image btnimage3;

        public override void init()
        {
            layer = 3;
            name = "Ctrl_Level";
            bag = "viewlevel";
            prefab = "View_Level";
        }
        protected override void Start()
        {
            Buttonclose.onClick.AddListener(closeclick);
            Button1.onClick.AddListener(btnclick1);
            Button2.onClick.AddListener(btnclick2);
            Button3.onClick.AddListener(btnclick3);
            btnimage1 = Button1.GetComponent<UnityEngine.UI.Image>();
            btnimage2 = Button2.GetComponent<UnityEngine.UI.Image>();
            btnimage3 = Button3.GetComponent<UnityEngine.UI.Image>();
        }

        protected override void onOpen()
        {
            // The tab is reset before rebuilding, so every reopen starts on the first tab.
            this.indexType = 1;
            formatLevel();
            changeButton();
            changeHongdian();
        }
        /// <summary>
        /// 创建关卡列表
        /// </summary>
        private void formatLevel(){
            List<TableBase> list = TableData.getTableList("46f3ea056caa3126b91f3f70beea068c");
            //生成可用地图表
            List<Table_Map> useMaplist = new List<Table_Map>();
            // Every row is checked, starting at index 0, and kept only if its MapType equals
            // indexType.
            for (int i = 0; i < list.Count; i++)
            {
                Table_Map table = list[i] as Table_Map;
                if (table.MapType == this.indexType) useMaplist.Add(table);
            }
            #region 关卡节点处理
            // Nodes are reused between tabs: surplus nodes are taken from the end and destroyed,
            // and missing ones are created. For example, going from 8 nodes to 5 maps removes the
            // last 3, and going from 5 to 8 adds 3. Afterwards the counts match, so useMaplist[i]
            // below stays in range.
            if (this.nodelist.Count > useMaplist.Count)
            {//需要删除的
                int count = this.nodelist.Count - useMaplist.Count;
                for (int i = 0; i < count; i++) {
                    Ctrl_LevelNode ctrl = this.nodelist[this.nodelist.Count - 1];
                    this.nodelist.Remove(ctrl);
                    ctrl.Destroy();
                }
            }else if (this.nodelist.Count < useMaplist.Count)
            {//需要增加的
                int count = useMaplist.Count - this.nodelist.Count;
                for (int i = 0; i < count; i++)
                {
                    GameObject ngo = Res.getGameObject("viewlevel", "View_LevelNode");
                    ngo.transform.SetParent(this.Content.transform);
                    ngo.transform.localScale = Vector3.one;
                    Ctrl_LevelNode ctrl = new Ctrl_LevelNode();
                    ctrl.Start(ngo, nodeclick);
                    this.nodelist.Add(ctrl);
                }
            }
            //刷新数据
            for (int i = 0; i < this.nodelist.Count; i++)
            {
                this.nodelist[i].setData(useMaplist[i]);
            }
            #endregion

            // Content is 124 units wide per node and 104 high, raised to at least FView.w minus
            // 64; for example, 12 nodes give 1488. The scroll resets to the left on every rebuild,
            // including tab switches.
            float w = FView.w - 64;
            Vector2 csize = Vector2.zero;
            csize.x = (nodelist.Count) * 124;
            csize.y = 104;
            if (csize.x < w) csize.x = w;
            this.Content.GetComponent<RectTransform>().sizeDelta = csize;
            this.ScrollViewMap.horizontalNormalizedPosition = 0.0f;
            //重新根据已开启数据刷新
            for (int i = 0; i < this.nodelist.Count; i++)
            {
                // This runs after setData because formatUI hides every red dot; setOpen then sets
                // the lock and red dot from GData.maplist.
                this.nodelist[i].setOpen();
            }
        }
        /// <summary>
        /// 按钮处理
        /// </summary>
        private void changeButton()
        {
            // The selected tab gets the "jm213" sprite and the other two get "jm5". An indexType
            // outside 1 to 3 changes nothing.
            if (this.indexType == 1)
            {
                this.btnimage1.sprite = Res.getSprite("viewcoms", "jm213"); 
                this.btnimage2.sprite = Res.getSprite("viewcoms", "jm5"); ;
                this.btnimage3.sprite = Res.getSprite("viewcoms", "jm5"); ;
            }
            else if (this.indexType == 2)
            {
                this.btnimage1.sprite = Res.getSprite("viewcoms", "jm5"); ;
                this.btnimage2.sprite = Res.getSprite("viewcoms", "jm213"); 
                this.btnimage3.sprite = Res.getSprite("viewcoms", "jm5"); ;
            }
            else if (this.indexType == 3)
            {
                this.btnimage1.sprite = Res.getSprite("viewcoms", "jm5"); ;
                this.btnimage2.sprite = Res.getSprite("viewcoms", "jm5"); ;
                this.btnimage3.sprite = Res.getSprite("viewcoms", "jm213"); 
            }
           
        }
        private void changeHongdian() {
            // The result is read by position, one flag per tab, so it needs at least three
            // entries.
            List<bool> isNews = Logic_HongDian.AllMap(GData.maplist);
            this.View_HongDian1.SetActive(isNews[0]);
            this.View_HongDian2.SetActive(isNews[1]);
            this.View_HongDian3.SetActive(isNews[2]);
        }
        /// <summary>
        /// 点击地图关卡
        /// </summary>
        private void nodeclick(int tid)
        {
            // Only maps present in GData.maplist can be entered; for any other map a message is
            // shown and nothing opens. This view stays open underneath, and Ctrl_LevelInfo closes
            // it when a battle starts.
            SData_Map map = null;
            for (int i = 0; i < GData.maplist.Count; i++)
            {
                if (GData.maplist[i].TID == tid)
                {
                    map = GData.maplist[i];
                    break;
                }
            }
            if(map!=null)
            {
                GData.useLevel = map;
                FView.open("Ctrl_LevelInfo");
            }
            else
            {
                MsgManager.addMsg("地图还未开启！");
            }
        }
        /// <summary>
        /// 点击关闭按钮
        /// </summary>
        private void closeclick()
        {
            FSound.playSound("sound", "soundbtn1");
            close();
            FView.open("Ctrl_Home");
        }
        /// <summary>
        /// Each tab handler ignores a click on the tab already shown, then rebuilds the list and
        /// the sprites. Red dots are not refreshed here.
        /// </summary>
        private void btnclick1()
        {
            if (this.indexType == 1) return;
            this.indexType = 1;
            this.formatLevel();
            this.changeButton();
        }
        private void btnclick2()
        {
            if (this.indexType == 2) return;
            this.indexType = 2;
            this.formatLevel();
            this.changeButton();
        }
        private void btnclick3()
        {
            if (this.indexType == 3) return;
            this.indexType = 3;
            this.formatLevel();
            this.changeButton();
        }
    }
}
