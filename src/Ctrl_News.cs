/*
 * Announcement popup with two tabs: update notes and history. The first open starts a coroutine
 * that downloads both texts from the NEWS folder under GameCommon.res. Only when both downloads
 * succeed are the texts cached and the tab buttons made active; later opens reuse the cache.
 * Switching tabs swaps the button sprites and the content text, then Update pins the scroll view
 * to the top for two frames.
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
    public class Ctrl_News : ViewBase
    {
        public ScrollRect ScrollViewInfo { get; set; }
        public Text Content { get; set; }
        public Button Button1 { get; set; }
        public Button Button2 { get; set; }
        public Button Button_back { get; set; }
        public Image btnimage1;
        public Image btnimage2;

        /// <summary>
        /// 1 is the update tab and 2 the history tab. Setting 0 before changeBtn(1) keeps its
        /// same-tab check from skipping the first fill.
        /// </summary>
        private int indexnode = 1;//1更新信息 2历史信息
        private string text1 = "";
        private string text2 = "";

        private bool loadingComplete = false;


        /// <summary>
        /// Frames left for Update to pin the scroll to the top. The content size is logged on the
        /// last of them.
        /// </summary>
        private int settext = 0;

        public override void init()
        {
            this.layer = 7; this.name = "Ctrl_News"; this.bag = "viewcoms"; this.prefab = "View_News";
        }
        protected override void Start()
        {
            this.Button1.onClick.AddListener(btnclick1);
            this.Button2.onClick.AddListener(btnclick2);
            this.Button_back.onClick.AddListener(closeclick);

            btnimage1 = this.Button1.GetComponent<Image>();
            btnimage2 = this.Button2.GetComponent<Image>();

            
        }

        protected override void onOpen()
        {
            if (loadingComplete)
            {
                indexnode = 0;
                changeBtn(1);
            }
            else
            {
                //文本
                ILManager.Instance.DoCoroutine(load());
            }


        }

        protected override void Update(float deltaTime)
        {
            if (settext > 0)
            {
                settext--;
                if (settext == 0)
                    Debug.Log(Content.GetComponent<RectTransform>().sizeDelta.ToString());
                ScrollViewInfo.verticalNormalizedPosition = 1;
            }
        }

        private void changeBtn(int value)
        {
            // Reselecting the shown tab returns here, so neither the text nor the scroll position
            // is reset.
            if (indexnode == value) return;
            indexnode = value;
            if (indexnode == 1)
            {
                // The selected tab gets sprite jm213 and the other gets jm5.
                btnimage1.sprite = Res.getSprite("viewcoms", "jm213");
                btnimage2.sprite = Res.getSprite("viewcoms", "jm5");
                Content.text = text1;
            }
            else if (indexnode == 2)
            {
                btnimage1.sprite = Res.getSprite("viewcoms", "jm5");
                btnimage2.sprite = Res.getSprite("viewcoms", "jm213");
                Content.text = text2;
            }
            settext = 2;
        }


        IEnumerator load()
        {
            var url = GameCommon.res + "NEWS/";
            UnityWebRequest request1 = UnityWebRequest.Get(url + Common.UPDATE);
            yield return request1.SendWebRequest();
            // If either request fails, the coroutine logs and stops. loadingComplete stays false,
            // the tab buttons do nothing, and the next open tries the download again.
            if (request1.isHttpError || request1.isNetworkError)
            {
                FC.log(3, "error:" + request1.error);
                request1.Dispose();
                yield break;
            }
            UnityWebRequest request2 = UnityWebRequest.Get(url + Common.HISTORY);
            yield return request2.SendWebRequest();
            if (request2.isHttpError || request2.isNetworkError)
            {
                FC.log(3, "error:" + request2.error);
                request1.Dispose();
                request2.Dispose();
                yield break;
            }

            // Both texts are taken only after both requests succeed, so the two tabs always come
            // from the same download.
            text1 = request1.downloadHandler.text;
            text2 = request2.downloadHandler.text;
            request1.Dispose();
            request2.Dispose();

            loadingComplete = true;
            indexnode = 0;

            changeBtn(1);
        }

        private void btnclick1()
        {
            if (loadingComplete)
                changeBtn(1);
        }
        private void btnclick2()
        {
            if (loadingComplete)
                changeBtn(2);
        }

        private void closeclick()
        {
            close();
        }
        

    }
}
