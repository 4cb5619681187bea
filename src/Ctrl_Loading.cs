/*
 * Loading overlay whose Update animates a row of dots. After each second the dot count rises by
 * one and wraps after 3, so the display cycles through 1, 2, 3 and 0 dots.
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
    public class Ctrl_Loading : ViewBase
    {
        public Text Textloading { get; set; }

        public Text Textloadingdian { get; set; }

        public override void init()
        {
            this.layer = 10; this.name = "Ctrl_Loading"; this.bag = "viewcoms"; this.prefab = "View_Loading";
        }

        private int count = 0;
        private int maxcount = 3;
        private float time = 0;
        private float gap = 1;
        private string s = "";

        protected override void Start()
        {

        }

        protected override void onOpen()
        {
            // These are reset on each open, so the animation restarts with no dots.
            count = 0;
            time = 0;
            s = "";
            Textloadingdian.text = s;
        }

        protected override void Update(float deltaTime)
        {
            time += deltaTime;
            if (time > gap)
            {
                time = 0;
                count++;
                // count runs from 0 to 3. Reaching 4 resets it to 0, which shows an empty string.
                if (count > maxcount) count = 0;
                s = "";
                for (int i = 0; i < count; i++)
                {
                    s += ".";
                }
                Textloadingdian.text = s;
            }
        }

    }
}
