/*
 * A pop-up view whose button only closes it. Each open shows a fixed prefix followed by
 * GData.useRole's string form, or just the prefix when no role is set.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

namespace hotfix
{
    public class Ctrl_JobInfo : ViewBase
    {
        public override void init() {
            layer = 6;
            name = "Ctrl_JobInfo";
            bag = "viewjob";
            prefab = "View_JobInfo";
        }
        public UnityEngine.UI.Text Text1
        {
            get; set;
        }

        public UnityEngine.UI.Button ButtonClose
        {
            get; set;
        }
        protected override void Start()
        {
            ButtonClose.onClick.AddListener(close);
        }

        protected override void onOpen()
        {
            this.Text1.text = "选中" + GData.useRole?.ToString();
        }
    }
}
