/*
 * Represents one map entry in the level list. Start stores the callback and wires the Button on
 * ImageIcon, and setData stores the map row and draws its name, icon and boss icon. setOpen then
 * applies the locked or unlocked state from GData.maplist. Ctrl_Level reuses nodes across tabs, so
 * setData and setOpen run again on the same node, and Destroy removes nodes that are no longer
 * needed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

namespace hotfix
{
    public class Ctrl_LevelNode
    {
        public int tid = 0;
        public Table_Map table = null;
        public UnityEngine.GameObject go;
        private Action<int> callback;
        public UnityEngine.UI.Text Texttitle
        {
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
        public UnityEngine.UI.Image Imagelock
        {
            get; set;
        }
        public UnityEngine.UI.Text TextDescribe
        {
            get; set;
        }
        public UnityEngine.UI.Text Textlock
        {
            get; set;
        }
        public UnityEngine.UI.Button btn
        {
            get; set;
        }

        public UnityEngine.GameObject View_HongDian
        {
            get; set;
        }

        public void Start(GameObject go, Action<int> callback)
        {
            this.go = go;
            this.callback = callback;
            FC.UIFormat(this, go);
            // The click handler sits on ImageIcon's Button, so a click on the icon reports this
            // node's tid.
            this.btn = this.ImageIcon.GetComponent<Button>();
            btn.onClick.AddListener(nodeclick);
        }
        public void setData(Table_Map table)
        {
            this.table = table;
            this.tid = table.ID;
            formatUI();
        }
        public void formatUI()
        {
            if (this.table != null)
            {
                this.Texttitle.text = table.Name;
                this.ImageIcon.sprite = Res.getSprite("viewlevel", table.Icon);
                if (table.BossIcon != "")
                {
                    this.ImageBoss.gameObject.SetActive(true);
                    this.ImageBoss.sprite = Res.getSprite("ysmonster", table.BossIcon);
                }
                else
                {
                    this.ImageBoss.gameObject.SetActive(false);
                }
                // The red dot is hidden here and only shown again by setOpen, so setOpen must be
                // called after setData.
                this.View_HongDian.SetActive(false);
            }
        }

        public void setOpen()
        {
            SData_Map map = null;
            for (int i = 0; i < GData.maplist.Count; i++)
            {
                if (GData.maplist[i].TID == tid)
                {
                    map = GData.maplist[i];
                    break;
                }
            }
            // An unlocked map hides the lock and shows the red dot when isNew is set. A locked map
            // shows the lock, the row's OpenDescribe and a lock label chosen by OpenId, where
            // 99999 gets its own label.
            if (map != null)
            {
                this.Imagelock.gameObject.SetActive(false);
                this.View_HongDian.SetActive(map.isNew);
            }
            else
            {
                this.Imagelock.gameObject.SetActive(true);
                this.TextDescribe.text = table.OpenDescribe;
                this.View_HongDian.SetActive(false);
                if(table.OpenId==99999)
                {
                    this.Textlock.text = "敬请期待";
                }
                else
                {
                    this.Textlock.text = "尚未解锁";
                }
            }
        }
        private void nodeclick()
        {
            FSound.playSound("sound", "soundbtn1");
            if (this.callback!=null)
            {
                this.callback(tid);
            }
        }
        /// <summary>
        /// Destroys the node's object and drops the callback and row. Ctrl_Level removes the node
        /// from its list before calling this.
        /// </summary>
        public void Destroy()
        {
            GameObject.Destroy(this.go);
            this.callback = null;
            this.table = null;
        }
    }
}
