/*
 * Represents one role entry in the job list. Start binds its button to a callback, and setData
 * stores the role row and builds the hero and shadow models. Later calls switch the node between
 * locked and owned looks and between selected and idle. The hero's Animator is frozen at speed 0
 * when it is built, and only setXZ starts it again for the chosen node. Each click hands the
 * stored row back to the owner through the callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

namespace hotfix
{
    public class Ctrl_JobNode
    {

        public UnityEngine.Animator ani;
        public int tid = 0;
        public Table_Player table = null;
        public UnityEngine.GameObject go;
        /// <summary>
        /// Set by Start and given this node's table row on each click; if it is null, a click only
        /// plays the sound.
        /// </summary>
        private Action<Table_Player> callback;
        public UnityEngine.UI.Text Texttitle
        {
            get; set;
        }
        public UnityEngine.UI.Text Textlv
        {
            get; set;
        }
        public UnityEngine.Transform hero
        {
            get; set;
        }
        public UnityEngine.Transform heroshadow
        {
            get; set;
        }
        public UnityEngine.UI.Image ImageXZ {
            get; set;
        }
        public UnityEngine.UI.Button Button1 {
            get; set;
        }
        public void Start(GameObject go, Action<Table_Player> callback) {
            this.go = go;
            this.callback = callback;
            FC.UIFormat(this, go);
            Button1.onClick.AddListener(nodeclick);
        }
        public void setData(Table_Player table) {
            this.table = table;
            this.tid = table.ID;
            formatUI();
        }
        public void formatUI() {
            if (this.table != null) {
                this.Texttitle.text = table.Name;
                // The model is loaded by the row's Icon name and its shadow by that name plus
                // "shadow". If either object is missing, that part is skipped.
                GameObject go = Res.getGameObject("viewjob", table.Icon);
                if (go != null) {
                    go.transform.SetParent(this.hero);
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    this.ani = go.GetComponent<Animator>();
                    // The model stays frozen until setXZ selects this node.
                    this.ani.speed = 0.0f;
                }
                GameObject go2 = Res.getGameObject("viewjob", table.Icon + "shadow");
                if (go2 != null) {
                    go2.transform.SetParent(this.heroshadow);
                    go2.transform.localPosition = Vector3.zero;
                    go2.transform.localScale = Vector3.one;
                }
            }
        }

        public void updataEquipLv()
        {
            if (this.table != null)
            {
                this.Textlv.text = "装备等级：" + Logic.getPlayerEquipLV(this.table.ID);
            }
        }

        public void updateOpenstate() {
            SData_Player player = null;
            // The role counts as unlocked only when GData.playerlist holds a record with this TID.
            // Locked roles show the shadow and a red label, and unlocked ones show the model and
            // the equipment level.
            for (int i = 0; i < GData.playerlist.Count; i++)
            {
                if (GData.playerlist[i].TID == table.ID)
                {
                    player = GData.playerlist[i];
                    break;
                }
            }
            if (player == null)
            {
                this.hero.gameObject.SetActive(false);
                this.heroshadow.gameObject.SetActive(true);
                this.Textlv.text = "<color=#F62806>尚未解锁</color>";
            }
            else
            {
                this.hero.gameObject.SetActive(true);
                this.heroshadow.gameObject.SetActive(false);
                this.updataEquipLv();
            }
        }

        public void setXZ(int tid) {
            this.ImageXZ.gameObject.SetActive(this.tid == tid);
            // A node whose model object was not loaded keeps ani null and only toggles its frame.
            if (this.ani != null) {
                if (this.tid == tid) this.ani.speed = 1.0f; else this.ani.speed = 0.0f;
            }
        }
        private void nodeclick() {
            FSound.playSound("sound", "soundbtn1");
            this.callback?.Invoke(table);
        }
    }
}
