/*
 * Shows newly opened maps one at a time from the GData.newMaplist queue. Each open takes and
 * removes the first map and shows its icon, plus its boss icon if it has one. The confirm button
 * reopens for the next queued map and only closes the view once the queue is empty. Update plays a
 * second animation state after the first has had its time.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

namespace hotfix {
    public class Ctrl_LevelGet : ViewBase {
        public Animator ani;
        public GameObject ImageConent {
            get; set;
        }
        public UnityEngine.UI.Image ImageIcon
        {
            get; set;
        }
        public UnityEngine.UI.Image ImageBoss
        {
            get; set;
        }
        public UnityEngine.UI.Button Buttonqd
        {
            get; set;
        }
        /// <summary>
        /// Countdown in seconds until "ani2" plays; a large value keeps it from firing.
        /// </summary>
        private float anitime = 99999.0f;

        public override void init()
        {
            layer = 6;
            name = "Ctrl_LevelGet";
            bag = "viewlevel";
            prefab = "View_LevelGet";
        }
        protected override void Start()
        {
            Buttonqd.onClick.AddListener(closeclick);
            this.ani = ImageConent.GetComponent<Animator>();
        }

        protected override void onOpen()
        {
            this.anitime = 99999.0f;
            if (GData.newMaplist.Count > 0) {
                SData_Map map = GData.newMaplist[0];
                GData.newMaplist.RemoveAt(0);
                map.initTable();
                this.ImageIcon.sprite = Res.getSprite("viewlevel", map.table.Icon);
                if (map.table.BossIcon != "")
                {
                    this.ImageBoss.gameObject.SetActive(true);
                    this.ImageBoss.sprite = Res.getSprite("ysmonster", map.table.BossIcon);
                }
                else
                {
                    this.ImageBoss.gameObject.SetActive(false);
                }
            }
            if (this.ani != null) { 
                this.ani.Play("ani1");
                // For example, 1.5 seconds after opening, Update finds anitime below 0, plays
                // "ani2" once and pushes the countdown to 9999 so it does not play again. Without
                // an Animator the countdown stays at 99999.
                this.anitime = 1.5f;
            }
        }
        protected override void Update(float deltaTime)
        {
            this.anitime -= deltaTime;
            if (this.anitime < 0)
            {
                this.anitime = 9999.0f;
                if (this.ani != null)
                {
                    this.ani.Play("ani2");
                }
            }
        }

        private void closeclick() {
            FSound.playSound("sound", "soundbtn1");
            if (GData.newMaplist.Count > 0)
            {
                onOpen();
            }
            else
            {
                close();
            }
        }
    }
}
