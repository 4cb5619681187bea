/*
 * Settings popup with two volume sliders, a copyable user ID and an account-switch button that is
 * hidden on open. Opening reads the saved game config, applies its first two floats to FSound and
 * to the sliders, shows the user ID and registers the logout handler. Update polls the sliders and
 * applies any change at once. Closing writes both values back into the config, saves it, and
 * unpauses the battle when one is running.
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
    public class Ctrl_GameSetting : ViewBase
    {
        public Slider Slider1 { get; set; }
        public Slider Slider2 { get; set; }

        public Text TextID { get; set; }

        public Button Image_back { get; set; }

        public Button Button1 { get; set; }//复制ID

        public Button Button2 { get; set; }//换号button
        


        /// <summary>
        /// v1 and v2 are the last applied slider values. Update compares the sliders against them
        /// to detect changes, and closeClick saves them.
        /// </summary>
        private float v1 = 1;
        private float v2 = 1;

        public override void init()
        {
            this.layer = 6; this.name = "Ctrl_GameSetting"; this.bag = "viewhome"; this.prefab = "View_GameSetting";
        }
        protected override void Start()
        {
            this.Image_back.onClick.AddListener(closeClick);
            this.Button1.onClick.AddListener(fuzhiIDClick);
            this.Button2.onClick.AddListener(huanhaoClick);
        }

        protected override void onOpen()
        {
            // This takes over the SDK logout slot that Ctrl_Login also assigns. While this view is
            // the latest to assign it, a logout returns the player to the login screen.
            SDK.calllogout = SDKLogout;

            Logic_IO.readGameConfig();
            v1 = Logic_IO.GameSite.floatList[0];
            v2 = Logic_IO.GameSite.floatList[1];
            FSound.changeVolume1(v1);
            FSound.changeVolume2(v2);
            Slider1.value=v1;
            Slider2.value=v2;
            TextID.text = GData.user.usershowid;

            this.Button2.gameObject.SetActive(false);
        }

        protected override void Update(float deltaTime)
        {
            if (v1 != Slider1.value)
            {
                v1 = Slider1.value;
                FSound.changeVolume1(v1);
                // Slider 1 above 0.5 also turns GData.opentest on; at 0.5 or below it is off.
                GData.opentest = v1 > 0.5f;
            }

            if (v2 != Slider2.value)
            {
                v2 = Slider2.value;
                FSound.changeVolume2(v2);
            }
        }

        private void sliderValuechange1(float value)
        {
            FSound.changeVolume1(value);
        }
        private void sliderValuechange2(float value)
        {
            FSound.changeVolume2(value);
        }

        private void closeClick()
        {
            // The values go back into float slots 0 and 1, the same slots onOpen read, before the
            // config is saved.
            Logic_IO.GameSite.floatList[0] = v1;
            Logic_IO.GameSite.floatList[1] = v2;
            Logic_IO.saveGameConfig();
            this.close();
            // The battle is unpaused only when GData.battleType is above 0.
            if (GData.battleType > 0)
            {
                BattleManager.instance.pauseGame(false);
            }
        }

        private void fuzhiIDClick()
        {
            GUIUtility.systemCopyBuffer = TextID.text;
            MsgManager.addMsg("ID复制成功");
        }

        private void huanhaoClick()
        {
            //SDK 切换账号
            SDKmanager.Instance.SDK.logout();
        }

        /// <summary>
        /// On logout every view is closed and the login view is opened fresh.
        /// </summary>
        private void SDKLogout(string value)
        {
            FView.closeAll();
            FView.open("Ctrl_Login");
        }
    }
}
