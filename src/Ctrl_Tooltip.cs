/*
 * Reusable two-button dialog. The static show opens the view, then fills it through the static
 * instance. Each button plays a click sound, closes the dialog and reports its choice to the
 * callback: 1 for Button1 and 0 for Button2. Hiding the second button centres the first.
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
    public class Ctrl_Tooltip : ViewBase
    {
        public Text Texttile { get; set; }
        public Text Textdir { get; set; }
        public Text Textbtn1 { get; set; }
        public Text Textbtn2 { get; set; }
        public Button Button1 { get; set; }
        public Button Button2 { get; set; }

        private Action<int> callback;

        /// <summary>
        /// Set in Start. show dereferences it right after FView.open, so it must already be set by
        /// then.
        /// </summary>
        public static Ctrl_Tooltip instance;

        public override void init()
        {
            this.layer = 7; this.name = "Ctrl_Tooltip"; this.bag = "viewhome"; this.prefab = "View_Tooltip";
        }
        protected override void Start()
        {
            this.Button1.onClick.AddListener(btnclick1);
            this.Button2.onClick.AddListener(btnclick2);

            instance = this;
        }

        private void btnclick1()
        {
            FSound.playSound("sound", "soundbtn1");
            // Close runs before the callback, so a callback that opens a new dialog through show
            // is not closed by this click.
            close();
            if (callback != null)
            {
                callback(1);
            }
        }
        private void btnclick2()
        {
            FSound.playSound("sound", "soundbtn1");
            close();
            if (callback != null)
            {
                callback(0);
            }
        }

        public void format(string title, string dir, string btn1, string btn2, Action<int> call, bool showbtn2 = true)
        {
            this.Texttile.text = title;
            this.Textdir.text = dir;
            this.Textbtn1.text = btn1;
            this.Textbtn2.text = btn2;
            // A null callback is allowed; the buttons then only close the dialog.
            this.callback = call;

            // With two buttons, Button1 sits at x -60. Alone, it is centred at x 0; y is -43
            // either way.
            if (showbtn2)
            {
                Button2.gameObject.SetActive(true);
                Button1.transform.localPosition = new Vector3(-60, -43, 0);
            }
            else
            {
                Button2.gameObject.SetActive(false);
                Button1.transform.localPosition = new Vector3(0, -43, 0);
            }
        }

        public static void show(string title, string dir, string btn1, string btn2, Action<int> call, bool showbtn2 = true)
        {
            FView.open("Ctrl_Tooltip");
            instance.format(title, dir, btn1, btn2, call, showbtn2);
        }
    }
}
