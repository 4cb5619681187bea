/*
 * Animates one job's mastery bar from its value before the gain to its value after, one level at a
 * time. setData works out the starting mastery and loads the icon. logicani sets up each level's
 * segment, and Update advances the fill and starts the next segment each time a level fills.
 */
namespace hotfix{
    using LitJson;
    using UnityEngine;
    using UnityEngine.UI;

    public class Ctrl_HeroLvUpNode 
    {
        public GameObject go;
        GameObject heroicon;
        public Transform hero { get; set; }
        public Image Imageshenji { get; set; }//深紫
        public Text Textlv { get; set; }//等级
        public Text TextlvMax { get; set; }//是否满级
        public Image Imagetiao { get; set; }//需要变化
        public Image Imagetiaodi { get; set; }

        public Ctrl_HeroLvUpNode(GameObject go){
            this.go = go;
            FC.UIFormat(this,go);
        }

        /// <summary>
        /// svalue is the current fill, evalue is the target fill, speed is fill per second, getsld
        /// is the gain still to show, and oldsld is the mastery already shown.
        /// </summary>
        float svalue = 0;
        float evalue = 1;
        float speed = 1;
        int getsld = 0;
        int oldsld = 0;
        public void setData(int playerid,int getsld){
            SData_Player player = GData.GetPlayer(playerid);
            if(player == null)return;
            this.getsld = getsld;
            // The player's stored sld already includes the gain, so the start point is that value
            // minus the gain.
            oldsld = player.sld - getsld;
            player.initTable();

            if(heroicon != null)GameObject.Destroy(heroicon);
            heroicon = Res.getGameObject("viewjob",player.table.Icon);
            if(heroicon != null){
                heroicon.transform.SetParent(hero);
                heroicon.transform.localPosition = Vector3.zero;
                heroicon.transform.localScale = Vector3.one;
            }
            Imageshenji.gameObject.SetActive(false);
            logicani();
        }
        void logicani(){
            HeroLVAndSLD sld1 = Logic_Hero.getHeroLVAndSLD(oldsld);
            if(sld1.lv==sld1.lvmax){
                TextlvMax.gameObject.SetActive(true);
                Imagetiaodi.gameObject.SetActive(false);
            }else{
                TextlvMax.gameObject.SetActive(false);
                Imagetiaodi.gameObject.SetActive(true);
            }
            Textlv.text = "等级"+sld1.lv.ToString();
            svalue = sld1.sld*1.0f/sld1.sldmax;
            // v1 is the mastery needed to finish the current level. For example, at 30 of 100 with
            // a gain of 90, v1 is 70. The bar fills to 1, oldsld grows by 70, and 20 is left for
            // the next level.
            int v1 = sld1.sldmax - sld1.sld;
            if(getsld>=v1){
                oldsld+=v1;
                getsld-=v1;
                evalue = 1;
            }else{
                evalue = (sld1.sld+getsld)*1.0f/sld1.sldmax;
                oldsld+=getsld;
                getsld = 0;
            }
            // The speed equals the distance, so each segment takes about one second. With no gain
            // left, the speed is 0 and the bar stays put.
            speed = (evalue-svalue);
            Imagetiao.fillAmount = svalue;
        }
        public void Update(float deltaTime){
            svalue+=(speed*deltaTime);
            if(svalue>=evalue){
                // A full bar means a level was gained. The bar restarts from 0, shows Imageshenji,
                // and sets up the next segment from the updated oldsld.
                if(evalue==1){
                    svalue = 0;
                    Imageshenji.gameObject.SetActive(true);
                    logicani();
                }else{
                    svalue = evalue;
                }
            }
            Imagetiao.fillAmount = svalue;
        }
        

    }
}
