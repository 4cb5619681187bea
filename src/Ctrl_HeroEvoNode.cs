/*
 * Evolution slots of two kinds share one base class whose methods do nothing. This lets Ctrl_Hero
 * hold both kinds in one list and call them the same way. Both kinds bind their widgets through
 * FC.UIFormat in Start, store the row and its unlock flag in setData, and pass that row to the
 * owner's callback when Button1 is clicked. They pick the same one of three states: SFKF equal to
 * 0 shows a disabled Button2; an unlocked row shows TextIsopen; any other row shows the Button1
 * unlock button. Type1 also fills five skill widgets with the recipe. Type2 shows the current
 * job's icon instead.
 */
namespace hotfix{
    using System;
    using UnityEngine;
    using UnityEngine.UI;
    //职业  进化格子
    public class Ctrl_HeroEvoNode  
    {  
        /// <summary>
        /// The base class does nothing, so a call on a plain Ctrl_HeroEvoNode has no effect.
        /// </summary>
        public virtual void Start(GameObject go,Action<Table_Evolution> callback){}
        public virtual void setData(Table_Evolution table,int sldlv,bool isopen,SData_Player player){}
        public virtual void destroy(){}
    }
    
    //职业  进化格子 类型普通
    public class Ctrl_HeroEvoNode1 : Ctrl_HeroEvoNode
    {
        public bool isopen = false;
        public GameObject go;
        public Button Button1 { get; set; }
        public Button Button2 { get; set; }
        public Text TextIsopen { get; set; }
        public Text Textbtngold { get; set; }
        public Text Textms { get; set; }
        public Text Texttitle1 { get; set; }
        public Text Texttitle2 { get; set; }
        public GameObject heroSkillnode1 { get; set; }
        public GameObject heroSkillnode2 { get; set; }
        public GameObject heroSkillnode3 { get; set; }
        public GameObject heroSkillnode4 { get; set; }
        public GameObject heroSkillnode5 { get; set; }

        public Table_Evolution table;
        Ctrl_HeroSkillNode skillnode1;
        Ctrl_HeroSkillNode skillnode2;
        Ctrl_HeroSkillNode skillnode3;
        Ctrl_HeroSkillNode skillnode4;
        Ctrl_HeroSkillNode skillnode5;
        Action<Table_Evolution> callback;
        /// <summary>
        /// The five skill widgets wrap the heroSkillnode objects, so they must be created after
        /// FC.UIFormat has run.
        /// </summary>
        public override void Start(GameObject go,Action<Table_Evolution> callback){
            this.go = go;
            this.callback = callback;
            FC.UIFormat(this,go);
            skillnode1 = new Ctrl_HeroSkillNode(heroSkillnode1);
            skillnode2 = new Ctrl_HeroSkillNode(heroSkillnode2);
            skillnode3 = new Ctrl_HeroSkillNode(heroSkillnode3);
            skillnode4 = new Ctrl_HeroSkillNode(heroSkillnode4);
            skillnode5 = new Ctrl_HeroSkillNode(heroSkillnode5);
            Button1.onClick.AddListener(nodeclick);
        }
        public override void setData(Table_Evolution table,int sldlv,bool isopen,SData_Player player){
            this.table = table;
            this.isopen = isopen;
            // The row and flag are stored before the null check, so a later click passes null to
            // the callback. With a null row the UI keeps its earlier content.
            if(table == null)return;
            Texttitle1.text = table.MS;
            Texttitle2.text = "熟练度"+table.YQSLDDJ.ToString()+"级 可解锁";
            // The requirement text is colored by whether the current mastery level meets YQSLDDJ.
            // Unlocking is not blocked here; evoClick checks that.
            if(sldlv >= table.YQSLDDJ){
                Texttitle2.color = GValue.color_yes;
            }else{
                Texttitle2.color = GValue.color_no;
            }
            // The skill id is the base id times 100 plus 1. For example, JHPFZJN 12 gives 1201. If
            // no row matches, Textms keeps its old text.
            int tid2 = table.JHPFZJN*100+1;
            Table_Skill1 tableEvol = TableData.getTableData("2ea92115ce8aa874eb6374a5f62c5b48",tid2) as Table_Skill1;
            if(tableEvol !=null){
                Textms.text = "在战斗中凑齐以下配方，可使"+tableEvol.Name+"进化";
            }
            // The recipe uses showtype 1 (the main skill with its required level), showtype 2
            // twice (passives at level 1) and showtype 3 twice (icon only).
            skillnode1.setData(table.JHPFZJN,table.ZJNYQDJ,1);
            skillnode2.setData(table.JHPFBD1,1,2);
            skillnode3.setData(table.JHPFBD2,1,2);
            skillnode4.setData(table.JHFX1,1,3);
            skillnode5.setData(table.JHFX2,1,3);
            Textbtngold.text = table.SJJB.ToString();
            
            // SFKF equal to 0 takes priority over the unlock flag. The slot shows a disabled
            // Button2 and returns.
            if (table.SFKF == 0) {
                Button2.interactable = false;
                Button1.gameObject.SetActive(false);
                Button2.gameObject.SetActive(true);
                TextIsopen.gameObject.SetActive(false);
                return;
            }
            if(isopen){
                // Once unlocked, the requirement text is cleared and only TextIsopen stays
                // visible.
                Texttitle2.text = "";
                Button1.gameObject.SetActive(false);
                Button2.gameObject.SetActive(false);
                TextIsopen.gameObject.SetActive(true);
            }else{
                Button1.gameObject.SetActive(true);
                Button2.gameObject.SetActive(false);
                TextIsopen.gameObject.SetActive(false);
            }
        }

        void nodeclick(){
            callback(table); 
        }
        /// <summary>
        /// Clears the row and callback before destroying the GameObject.
        /// </summary>
        public override void destroy(){
            table = null;
            callback = null;
            GameObject.Destroy(go);
        }
    }

    //职业  进化格子 类型伪进化
    public class Ctrl_HeroEvoNode2 : Ctrl_HeroEvoNode
    {
        public bool isopen = false;
        public GameObject go;
        public GameObject heroicon;
        public Button Button1 { get; set; }
        public Button Button2 { get; set; }
        public Text TextIsopen { get; set; }
        public Text Textbtngold { get; set; }
        public Text Textms { get; set; }
        public Text Texttitle2 { get; set; }
        public Transform hero { get; set; }

        public Table_Evolution table;
        Action<Table_Evolution> callback;
        public override void Start(GameObject go,Action<Table_Evolution> callback){
            this.go = go;
            this.callback = callback;
            FC.UIFormat(this,go);
            Button1.onClick.AddListener(nodeclick);
        }
        public override void setData(Table_Evolution table,int sldlv,bool isopen,SData_Player player){
            this.table = table;
            this.isopen = isopen;
            if(table == null)return;
            Texttitle2.text = "熟练度"+table.YQSLDDJ.ToString()+"级 可解锁";
            if(sldlv >= table.YQSLDDJ){
                Texttitle2.color = GValue.color_yes;
            }else{
                Texttitle2.color = GValue.color_no;
            }
            Textms.text = table.MS;
            Textbtngold.text = table.SJJB.ToString();

            // The icon comes from the player argument, so a non-null player with a loaded table
            // must be passed. Ctrl_Hero calls initTable before this runs. The old icon is
            // destroyed first, so only one icon remains under hero.
            if(heroicon != null)GameObject.Destroy(heroicon);
            heroicon = Res.getGameObject("viewjob",player.table.Icon);
            if(heroicon != null){
                heroicon.transform.SetParent(hero);
                heroicon.transform.localPosition = Vector3.zero;
                heroicon.transform.localScale = Vector3.one;
            }


            // The same three-state logic as Ctrl_HeroEvoNode1.
            if (table.SFKF == 0) {
                Button2.interactable = false;
                Button1.gameObject.SetActive(false);
                Button2.gameObject.SetActive(true);
                TextIsopen.gameObject.SetActive(false);
                return;
            }
            if(isopen){
                Texttitle2.text = "";
                Button1.gameObject.SetActive(false);
                Button2.gameObject.SetActive(false);
                TextIsopen.gameObject.SetActive(true);
            }else{
                Button1.gameObject.SetActive(true);
                Button2.gameObject.SetActive(false);
                TextIsopen.gameObject.SetActive(false);
            }
        }
        void nodeclick(){
            callback(table); 
        }
    


        public override void destroy(){
            table = null;
            callback = null;
            GameObject.Destroy(go);
        }
    }
}
