/*
 * Shows newly gained employment one entry at a time from the GData.newEmploylist queue. Each open
 * takes the first entry off the queue, swaps the icon in IconGroup for that entry's icon and plays
 * the intro animation. After 1.5 seconds, Update switches to the second animation. The confirm
 * button reopens the view for the next queued entry. When the queue is empty, it closes the view
 * and opens Ctrl_LevelGet if GData.newMaplist has entries.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using IEnumerator = System.Collections.IEnumerator;
using System.Collections.Generic;

namespace hotfix
{
    public class Ctrl_EmployGet : ViewBase
    {
        /// <summary>
        /// Countdown to the second animation. 99999 keeps it far off until onOpen sets it to 1.5,
        /// which happens only when an Animator exists.
        /// </summary>
        float anitime = 99999;
        public Animator ani;

        public GameObject ImageConent { get; set; }
        public GameObject IconGroup { get; set; }
        public Button Buttonqd { get; set; }

        public override void init()
        {
            this.layer = 6;
            this.name = "Ctrl_EmployGet";
            this.bag = "viewemploy";
            this.prefab = "View_EmployGet";
        }

        protected override void Start()
        {
            Buttonqd.onClick.AddListener(closeclick);
            ani = ImageConent.GetComponent<Animator>();
        }

        protected override void onOpen()
        {
            anitime = 99999;
            if (GData.newEmploylist.Count > 0)
            {
                SData_Employ emply = GData.newEmploylist[0];
                // Removed before display, so each entry shows only once and closeclick can test
                // how many remain.
                GData.newEmploylist.RemoveAt(0);
                // Must run before emply.table is read for the icon name.
                emply.initTable();//获取资源

                // The icon of the job shown before goes first.
                while (IconGroup.transform.childCount > 0)
                    GameObject.DestroyImmediate(IconGroup.transform.GetChild(0).gameObject);
                // The old children were removed immediately above, so the group holds only this
                // icon.
                GameObject icon = Res.getGameObject("viewemploy", emply.table.Icon);
                if (icon != null)
                {
                    icon.transform.SetParent(IconGroup.transform);
                    icon.transform.localPosition = Vector3.zero;
                    icon.transform.localScale = Vector3.one;
                }
            }
            if (ani != null)
            {
                // ani1 plays on every open, including each reopen for the next queued entry, and
                // the 1.5 s timer then swaps to ani2.
                ani.Play("ani1");
                anitime = 1.5f;
            }
        }

        protected override void Update(float deltaTime)
        {
            anitime -= deltaTime;
            if (anitime < 0)
            {
                // Reset to a large value so ani2 plays once instead of every frame.
                anitime = 9999;
                if (ani != null)
                {
                    ani.Play("ani2");
                }
            }
        }

        void closeclick()
        {
            FSound.playSound("sound", "soundbtn1");
            //继续弹出雇佣界面，没了关闭
            if (GData.newEmploylist.Count > 0)
            {
                // Reopening in place shows the next entry without closing the view or replaying
                // the close sound logic.
                onOpen();
            }
            else
            {
                close();
                if (GData.newMaplist.Count > 0)
                {
                    FView.open("Ctrl_LevelGet");
                }
            }
        }
    }
}
