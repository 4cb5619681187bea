/*
 * Shows the player's job entries as selectable buttons and, for the selected job, its mastery
 * level and a fixed column of evolution slots. Start wires the close button and builds the ten
 * slots once. Each onOpen rebuilds the job buttons if their count changed, clears the selection
 * and selects the first job through JobClick. JobClick and a successful unlock both go through
 * setPlayerData, which reads the shared player field to refill the header, the mastery bar and the
 * slots. An unlock checks gold and mastery level locally, then sends request 1602 and records the
 * unlocked id only when the reply code is 0.
 */
namespace hotfix{
    using System.Collections.Generic;
    using System;
    using LitJson;
    using UnityEngine;
    using UnityEngine.UI;

    public class Ctrl_Hero : ViewBase
    {
        public Button Buttonclose { get; set; }
        public ScrollRect ScrollViewJob { get; set; }
        public Transform JobGroup { get; set; }
        public Text Texttitle { get; set; }
        public Transform hero { get; set; }
        public Text TextsldLv { get; set; }
        public Text Textsldvalue { get; set; }
        public Image Imagetiaosld { get; set; }
        public ScrollRect ScrollViewEvo { get; set; }
        public Transform EvoGroup { get; set; }
    
        /// <summary>
        /// Job buttons are kept in the same order as GData.playerlist, so index 0 is the first job.
        /// </summary>
        public List<Ctrl_HeroJobNode> joblist = new List<Ctrl_HeroJobNode>();
        /// <summary>
        /// The evolution slots are created once in Start. setPlayerData fills them by index with
        /// the selected job's evolution rows.
        /// </summary>
        public List<Ctrl_HeroEvoNode> nodelist = new List<Ctrl_HeroEvoNode>();
        /// <summary>
        /// The currently selected player entry. JobClick, setPlayerData, evoClick and bw all read
        /// it.
        /// </summary>
        SData_Player player;//选中的职业
        //UI Init
        //========================================================================
        public override void init(){
            layer = 3;
            name = "Ctrl_Hero";
            bag = "viewhero";
            prefab = "View_Hero";
        }
        //UI初始化结束后调用 资源都搞定的时候
        protected override void Start(){
            Buttonclose.onClick.AddListener(closeclick);
            createEvoNode();
        }
        //每次界面打开 每次UI打开调用
        protected override void onOpen(){
            createJobNode();
            // Clearing the selection first matters: JobClick returns early when given the player
            // that is already selected. Without this line, reopening on the same job would skip
            // the refresh. This line expects GData.playerlist to hold at least one entry.
            player = null;
            JobClick(joblist[0].gdata);//第一个职业
            ScrollViewJob.verticalNormalizedPosition = 1;
            changeHongDian();
        }
        //进化格子
        void createEvoNode(){
            createEvoNodeType1();
            createEvoNodeType2();
            createEvoNodeType1();
            createEvoNodeType1();

            createEvoNodeType2();
            createEvoNodeType2();
            createEvoNodeType2();
            createEvoNodeType2();
            createEvoNodeType2();
            createEvoNodeType2();

            EvoGroup.GetComponent<RectTransform>().sizeDelta = new Vector2(444,960);
        }
        void createEvoNodeType1(){
            Ctrl_HeroEvoNode1 evnode = new Ctrl_HeroEvoNode1();
            GameObject n3 = Res.getGameObject("viewhero","EvoNode1");
            n3.transform.SetParent(EvoGroup);
            n3.transform.localScale = Vector3.one;
            evnode.Start(n3,evoClick);
            nodelist.Add(evnode);
        }
        void createEvoNodeType2(){
            Ctrl_HeroEvoNode2 evnode = new Ctrl_HeroEvoNode2();
            GameObject n3 = Res.getGameObject("viewhero","EvoNode2");
            n3.transform.SetParent(EvoGroup);
            n3.transform.localScale = Vector3.one;
            evnode.Start(n3,evoClick);
            nodelist.Add(evnode);
        }
        

        void createJobNode(){
             // Buttons are rebuilt only when the count differs from GData.playerlist. If the
             // counts match, the existing buttons keep the data they were given earlier.
             if(joblist.Count != GData.playerlist.Count){
                for (var c = 0; c < joblist.Count; c++) {
                    joblist[c].Destroy();
                }
                joblist.Clear();
                for (var c = 0; c < GData.playerlist.Count; c++) {
                    Ctrl_HeroJobNode node = new Ctrl_HeroJobNode();
                    GameObject n3 = Res.getGameObject("viewhero","HeroJobNode");
                    n3.transform.SetParent(JobGroup);
                    n3.transform.localScale = Vector3.one;
                    node.Start(n3,JobClick);
                    node.setData(GData.playerlist[c]);
                    joblist.Add(node);
                }
                #region 调整大小
                // Each button adds 30 units of height plus a 5 margin, with a minimum of 220. For
                // example, 5 jobs give 155, which is raised to 220, and 10 jobs give 305.
                int h1 = joblist.Count*30+5;
                if(h1<220)h1 = 220;
                JobGroup.GetComponent<RectTransform>().sizeDelta = new Vector2(80,h1);
                #endregion
            }
        }
        void setPlayerData(){
            if(player == null)return;
            player.initTable();

            setHero();
            #region//设置熟练度等级
            HeroLVAndSLD sld = Logic_Hero.getHeroLVAndSLD(player.sld);
            TextsldLv.text = "熟练度等级"+sld.lv.ToString();
            
            // At the top level the bar is drawn full with a fixed text, and the sld values are not
            // used. Otherwise it shows a fraction, for example 30 of 120 gives a fill of 0.25.
            if(sld.lv == sld.lvmax){
                Imagetiaosld.fillAmount = 1;
                Textsldvalue.text = "100/100";
            }else{
                Imagetiaosld.fillAmount = sld.sld*1.0f/sld.sldmax;
                Textsldvalue.text = sld.sld.ToString()+"/"+sld.sldmax.ToString();
            }
            #endregion
            #region//设置进化列表
            // Keeps the evolution rows whose ZY equals the selected player's TID, in table order.
            List<TableBase> list = TableData.getTableList("42f0d762a8587dbb364ddde4f6a4fc6d");
            List<Table_Evolution> newlist = new List<Table_Evolution>();
            for(var c = 0 ; c < list.Count; c++){
                Table_Evolution node = list[c] as Table_Evolution;
                if(node.ZY == player.TID){
                    newlist.Add(node);
                }
            }
            for(var c = 0 ; c < nodelist.Count; c++){
                // Slots beyond the number of matching rows are not updated, so they keep whatever
                // was set for an earlier job.
                if(newlist.Count >c ){
                    nodelist[c].setData(newlist[c],sld.lv,bw(newlist[c].ID),player);
                }
            }
            #endregion
        }
        GameObject heroicon;
        void setHero(){
            if(player == null)return;
            // The previous icon is destroyed before the new one loads, so only one icon sits under
            // hero. If the load returns null, no icon is shown.
            if(heroicon != null)GameObject.Destroy(heroicon);
            heroicon = Res.getGameObject("viewjob",player.table.Icon);
            if(heroicon != null){
                heroicon.transform.SetParent(hero);
                heroicon.transform.localPosition = Vector3.zero;
                heroicon.transform.localScale = Vector3.one;
            }
            Texttitle.text = player.table.Name;
        }
        void changeHongDian(){
            for (var c = 0; c < joblist.Count; c++) {
                joblist[c].changeHongDian();
            }
        }
        //事件
        //========================================================================
        void JobClick(SData_Player data){
            // Clicking the job that is already selected does nothing.
            if(player==data)return;
            player = data;
            player.initTable();
            // Every button is told the selected TID, so exactly the matching ones get the
            // highlighted look.
            for(var c = 0 ; c <joblist.Count; c++){
                joblist[c].setXZ(player.TID);
            }
            ScrollViewEvo.verticalNormalizedPosition = 1;
            setPlayerData();
        }
        void evoClick(Table_Evolution table){
            // Gold and mastery level are checked on the client before any request is sent. If
            // either check fails, a message is shown and nothing is sent.
            if(GData.user.gold < table.SJJB){
                MsgManager.addMsg("金币不足");
                return;
            }
            //熟练度等级
            HeroLVAndSLD sld = Logic_Hero.getHeroLVAndSLD(player.sld);
            if(sld.lv < table.YQSLDDJ){
                MsgManager.addMsg("熟练度等级不足");
                return;
            }
            // The player is captured here, so the reply marks the unlock on the job that was
            // selected when the request was sent, even if the selection changed since.
            // setPlayerData then redraws whichever job is selected now. A reply code other than 0
            // changes nothing.
            SData_Player useplayer = player;
            WWWForm form = new WWWForm();
            form.AddField("id",table.ID);
            Http.send(1602, form, (ret, data) => {
                if(ret == 0){
                    MsgManager.addMsg("解锁成功");
                    useplayer.evolutionlist.Add(table.ID);
                    setPlayerData();
                    changeHongDian();
                }
            });
        }
        void closeclick(){
            FSound.playSound("sound","soundbtn1");
            close();
            FView.open("Ctrl_Home");
        }
        //========================================================================
        bool bw(int tid){
            for(var a = 0 ; a < player.evolutionlist.Count; a++){
                if(tid == player.evolutionlist[a]) return true;
            }
            return false;
        }
    }

}
