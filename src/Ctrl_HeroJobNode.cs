/*
 * One selectable button for a player entry in the hero view. It shows the entry's name, passes the
 * entry back through the owner's callback on click, and shows a red-dot marker based on
 * Logic_HongDian.playerEVO.
 */
namespace hotfix{
    using System;
    using LitJson;
    using UnityEngine;
    using UnityEngine.UI;
    //职业节点
    public class Ctrl_HeroJobNode 
    {
        public GameObject go;
        public SData_Player gdata;
        Action<SData_Player> callback;
        public Button Button1 { get; set; }//选择
        public Text Textname { get; set; }//职业名
        public GameObject View_HongDian { get; set; }
        public Image btnimage;
        /// <summary>
        /// This size is shared by every call on this node. Only x changes (80 when selected, 70
        /// otherwise), and the height stays 35.
        /// </summary>
        public Vector2 v2 = new Vector2(70,35);


        public void Start(GameObject go,Action<SData_Player> callback){
            this.go = go;
            this.callback = callback;
            FC.UIFormat(this,go);
            btnimage = Button1.GetComponent<Image>();
            Button1.onClick.AddListener(nodeclick);
        }
        public void setData(SData_Player gdata){
            // The table is loaded before the entry is stored, so formatUI can read its Name.
            gdata.initTable();
            this.gdata = gdata;
            formatUI();//刷新
        }
        public void formatUI(){
            if(gdata != null && gdata.table != null){
                Textname.text = gdata.table.Name;
            }
        }
        /// <summary>
        /// The selected button is widened and its sprite swapped. Every other button is reset, so
        /// each button matches the current selection after a call.
        /// </summary>
        public void setXZ(int tid){
            if(gdata != null && gdata.TID == tid){
                v2.x = 80;
                go.GetComponent<RectTransform>().sizeDelta = v2;
                btnimage.sprite = Res.getSprite("viewcoms","jm213");
            }else{
                v2.x = 70;
                go.GetComponent<RectTransform>().sizeDelta = v2;
                btnimage.sprite = Res.getSprite("viewcoms","jm5");
            }
        }
        void nodeclick(){
            FSound.playSound("sound","soundbtn1");
            if(callback!=null){
                callback(gdata);
            }
        }

        public void changeHongDian(){
            View_HongDian.SetActive(Logic_HongDian.playerEVO(gdata));
        }
        public void Destroy(){
            GameObject.Destroy(go);
            callback = null;
            gdata = null;
        }
    }

}
