/*
 * Server-closed popup. On its first open it pauses a running battle and downloads the notice named
 * by Common.GFTS from the NEWS folder. If the download fails, a fixed fallback text is shown
 * instead. The back button quits the application, and Button1 is hidden.
 */
using System;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using Object = System.Object;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Security.Cryptography;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace hotfix
{
    //战役平台服务器关闭
    public class Ctrl_ServerClose : ViewBase
    {
        public ScrollRect ScrollViewInfo { get; set; }
        public Text Content { get; set; }
        public Button Button1 { get; set; }
        public Button Button_back { get; set; }

        private int settext = 0;

        public override void init()
        {
            this.layer = 7; this.name = "Ctrl_ServerClose"; this.bag = "viewcoms"; this.prefab = "View_ServerClose";
        }
        protected override void Start()
        {
            this.Button1.gameObject.SetActive(false);
            this.Button_back.onClick.AddListener(closeclick);
        }

        /// <summary>
        /// Lets onOpen do its work once per instance. Later opens keep the loaded text and do not
        /// pause again.
        /// </summary>
        private bool isopen = false;

        protected override void onOpen()
        {
            if (isopen) return;
            isopen = true;

            loadServerCloseText();

            // The battle is paused only when BattleManager exists and GData.battleType is above 0.
            // Nothing here unpauses it, because the only exit quits.
            if (BattleManager.instance != null && GData.battleType > 0)
            {
                BattleManager.instance.pauseGame(true);
            }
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
            Application.Quit();
        }

        private void loadServerCloseText()
        {
            ILManager.Instance.DoCoroutine(loadText());
        }

        IEnumerator loadText()
        {
            var url = GameCommon.res + "NEWS/";
            UnityWebRequest request1 = UnityWebRequest.Get(url + Common.GFTS);
            yield return request1.SendWebRequest();
            if (request1.isHttpError || request1.isNetworkError)
            {
                FC.log(3, "error:" + request1.error);
                Debug.Log("baocuo");
                // On failure settext is left unset, so the scroll position is not reset for the
                // fallback text.
                Content.text = "服务器关闭";
                request1.Dispose();
                yield break;
            }

            string ss = request1.downloadHandler.text.Trim();
            request1.Dispose();
            Content.text = ss;
            // Two frames of scroll-to-top follow once the downloaded text is in place.
            settext = 2;
        }
    }
}
