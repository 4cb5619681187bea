/*
 * Notice popup that shows the text Ctrl_Login downloaded into GData.serverclosetext and scrolls it
 * to the top. The back button quits the application, and Button1 is hidden without a listener.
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
    //战役平台服务器关闭
    public class Ctrl_NewsServerClose : ViewBase
    {
        public ScrollRect ScrollViewInfo { get; set; }
        public Text Content { get; set; }
        public Button Button1 { get; set; }
        public Button Button_back { get; set; }

        private int settext = 0;

        public override void init()
        {
            this.layer = 7; this.name = "Ctrl_NewsServerClose"; this.bag = "viewcoms"; this.prefab = "View_NewsServerClose";
        }
        protected override void Start()
        {
            this.Button1.gameObject.SetActive(false);
            this.Button_back.onClick.AddListener(closeclick);
        }

        protected override void onOpen()
        {
            Content.text = GData.serverclosetext;
            // The scroll is forced to the top on each of the next two Update calls after the text
            // is set.
            settext = 2;
        }

        protected override void Update(float deltaTime)
        {
            if (settext > 0)
            {
                settext--;

                ScrollViewInfo.verticalNormalizedPosition = 1;
            }
        }


        private void closeclick()
        {
            // Closing quits the application rather than returning to the locked login screen.
            Application.Quit();
        }
    }
}
