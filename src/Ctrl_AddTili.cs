/*
 * Energy-purchase popup. Opening it shows how many energy purchases are left today against the
 * daily maximum, with a colour chosen by whether any remain. The buy button checks the remaining
 * count and the energy cap, then plays a rewarded video. A successful video sends a signed form to
 * server message 1005, and a successful reply closes the popup. The back button only closes it.
 */
using System;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using Object = System.Object;
using UnityEngine.UI;
using System.Security.Cryptography;
using UnityEngine.Events;
using UnityEngine.EventSystems;
namespace hotfix
{
    //体力增加界面
    public class Ctrl_AddTili : ViewBase
    {
        public Button Button1 { get; set; }//购买体力按钮
        public Button Image_back { get; set; }
        public Text Textbuycount { get; set; }
        public override void init()
        {
            this.layer = 6; this.name = "Ctrl_AddTili"; this.bag = "viewcoms"; this.prefab = "View_AddTili";
        }
        protected override void Start()
        {
            this.Button1.onClick.AddListener(btnclick);
            Image_back.onClick.AddListener(closeclick);
        }
        protected override void onOpen()
        {
            //购买信息
            string value = "今日剩余次数";
            // The colour prefix taken from GValue is ended by the "</color>" appended below. For
            // example, 2 left of 5 gives the prefix, then "2/5", then "</color>".
            if (GData.user.energyBuyCount > 0)
            {
                value = value + GValue.Scolor1;
            }
            else
            {
                value = value + GValue.Scolor2;
            }
            value = value + GData.user.energyBuyCount.ToString() + "/" + GData.user.energyBuyCountMax.ToString() + "</color>";
            this.Textbuycount.text = value;
        }

        private void btnclick()
        {
            // The guards run in order: no purchases left, then energy already at or above
            // maxEnergy. Either one shows a message and returns before any video is played.
            if (GData.user.energyBuyCount <= 0)
            {
                MsgManager.addMsg("购买次数不足"); return;
            }

            if (GData.user.energy >= GData.user.maxEnergy)
            {
                MsgManager.addMsg("体力值已满"); return;
            }
           
            //的广告播放
            SDK.rewardVideo(101, new Action<int>((int r) => {
                // Only result code 0 from the rewarded video leads to the server request. Any
                // other code ends the purchase with no message.
                if(r == 0)
                {
                    // guid is a random float in [0,1] turned into text. sign is the MD5 of guid, a
                    // "|" separator and a fixed string, and both are sent as form fields.
                    string guid = UnityEngine.Random.Range(0, 1.0f).ToString();
                    string sign = Logic.MD5(guid + "|" + "YOUR_SIGN_SECRET");
                    var p = new WWWForm();
                    p.AddField("guid", guid);
                    p.AddField("sign", sign);
                    // Only ret 0 closes the popup and reports success. No local energy or purchase
                    // count is changed in this method.
                    Http.send(1005, p, (int ret, JsonData data) => {
                        if (ret == 0)
                        {
                            close(); MsgManager.addMsg("体力购买成功");
                        }
                    });
                }
            }));
        }
        private void closeclick()
        {
            close();
        }
    }
}
