/*
 * A mastery-gain popup for up to three jobs. onOpen pairs each id in GData.newSLDHerolist with its
 * gain and fills the matching level-up node. Each frame, Update runs the fill animation for every
 * node once state reaches 2. Closing the popup may open the next popup in a fixed order.
 */
namespace hotfix{
    using System.Collections.Generic;
    using LitJson;
    using UnityEngine;
    using UnityEngine.UI;

    public class Ctrl_HeroLvUp : ViewBase
    {
        public Animator ani;
        public GameObject ImageConent { get; set; }
		public GameObject herolvupNode1{ get; set; }
		public GameObject herolvupNode2{ get; set; }
		public GameObject herolvupNode3{ get; set; }
		public Button Buttonqd{ get; set; }
        /// <summary>
        /// 1 while the intro animation plays, and 2 once the bars may fill.
        /// </summary>
        int state = 1;
        float anitime = 99999;
        //UI Init
        //========================================================================
        List<Ctrl_HeroLvUpNode> nodelist = new List<Ctrl_HeroLvUpNode>();
        public override void init(){
            layer = 6;
            name = "Ctrl_HeroLvUp";
            bag = "viewhero";
            prefab = "View_HeroLvUp";
        }
        //UI初始化结束后调用 资源都搞定的时候
        protected override void Start(){
            Buttonqd.onClick.AddListener(closeclick);
            ani = ImageConent.GetComponent<Animator>();

            nodelist.Add(new Ctrl_HeroLvUpNode(herolvupNode1));
            nodelist.Add(new Ctrl_HeroLvUpNode(herolvupNode2));
            nodelist.Add(new Ctrl_HeroLvUpNode(herolvupNode3));
        }
        //每次界面打开 每次UI打开调用
        protected override void onOpen(){
            // newSLDlist is read as pairs of player id and gained mastery. A class that is not
            // found gets a gain of 0.
            List<int> newl2 = new List<int>();
            for (var c = 0; c < GData.newSLDHerolist.Count; c++) {
                var v1 = GData.newSLDHerolist[c];
                int v21 = 0;
                // If an id appears more than once, the last pair wins. For example, with
                // [3,40,5,10] id 5 gets 10.
                for (var x = 0; x + 1 < GData.newSLDlist.Count; x += 2) {
                    if (v1 == GData.newSLDlist[x])
                        v21 = GData.newSLDlist[x+1];
                }
                newl2.Add(v21);
            }
            
            // Only the first three entries are shown. Nodes without an entry are hidden.
            for(var c = 0 ; c < nodelist.Count; c++){
                if(GData.newSLDHerolist.Count>c){
                    nodelist[c].go.SetActive(true);
                    nodelist[c].setData(GData.newSLDHerolist[c],newl2[c]);
                }else{
                    nodelist[c].go.SetActive(false);
                }
            }
            // Without an Animator, the bars start filling at once. With one, ani1 plays for 1.5
            // seconds first.
            anitime = 99999;
            state = 2;
            if(ani!=null){
                state = 1; 
                ani.Play("ani1");
                anitime = 1.5f;
            }
        }

        protected override void Update(float deltaTime){
            anitime-=deltaTime;
            if(anitime<0){
                // Resetting to 9999 keeps ani2 from being triggered again right away.
                anitime = 9999;
                if(ani != null){
                    ani.Play("ani2");
                    state = 2;
                }
            }
            if(state == 2)
            for(var c = 0 ; c < nodelist.Count; c++){
                nodelist[c].Update(deltaTime);
            }
        }
        void closeclick(){
             FSound.playSound("sound","soundbtn1");
            this.close();
            // Only one follow-up popup opens, and Ctrl_EmployGet takes priority over
            // Ctrl_LevelGet.
            if(GData.newEmploylist.Count>0){
                FView.open("Ctrl_EmployGet");//弹窗雇员领取
            } else if(GData.newMaplist.Count>0){
                FView.open("Ctrl_LevelGet");//弹窗 关卡领取
            }
        }
    }

}
