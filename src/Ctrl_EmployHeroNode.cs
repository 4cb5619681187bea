/*
 * Fills one hero entry in the employment hero chooser. Start binds the entry to its GameObject and
 * stores the required equipment level and the click callback. setData shows the hero's icon and
 * its equipment level, coloured against the requirement. The pick button appears only when the
 * hero is not working and its level meets the requirement; pressing it passes the hero back
 * through the callback. destroy removes the GameObject and drops its references so the owner can
 * rebuild the list.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace hotfix
{
    /// <summary>
    /// 公约的职业选择
    /// </summary>
    public class Ctrl_EmployHeroNode
    {
        public SData_Player data;
        private Action<SData_Player> callback;
        public GameObject go;
        /// <summary>
        /// The default of 10 is replaced by Start, and setData compares against this value, so
        /// Start must run first.
        /// </summary>
        public int equipLv = 10;
        public GameObject hero { get; set; }
        public Text Textzb { get; set; }
        public Text Textts { get; set; }
        public Button Buttonqd { get; set; }

        public void Start(GameObject go, int equipLv, Action<SData_Player> callback)
        {
            this.go = go;
            this.equipLv = equipLv;
            this.callback = callback;
            FC.UIFormat(this, go);
            Buttonqd.onClick.AddListener(nodeclick);
        }

        public void setData(SData_Player data)
        {
            this.data = data;
            if (data != null)
            {
                data.initTable();
                GameObject icon = Res.getGameObject("viewjob", data.table.Icon);
                if (icon != null)
                {
                    icon.transform.SetParent(hero.transform);
                    icon.transform.localPosition = Vector3.zero;
                    icon.transform.localScale = Vector3.one;
                }
                // The level comes from Logic by the hero's table ID. A level equal to equipLv
                // counts as enough: with a need of 10 and a level of 10, the text is green and the
                // hero can be picked.
                int lv = Logic.getPlayerEquipLV(data.table.ID);
                if (lv >= equipLv)
                {
                    Textzb.text = "装备等级:<color=#3DFF28>" + lv.ToString() + "</color>";
                }
                else
                {
                    Textzb.text = "装备等级:<color=#FF5028>" + lv.ToString() + "</color>";
                }
                // The working state is checked first, so a busy hero shows the working text even
                // if its level is also too low.
                if (data.working > 0)
                {
                    Buttonqd.gameObject.SetActive(false);
                    Textts.text = "<color=#3DFF28>打工中...</color>";
                }
                else
                {
                    if (lv < equipLv)
                    {
                        Buttonqd.gameObject.SetActive(false);
                        Textts.text = "<color=#FF5028>装备等级不足</color>";
                    }
                    else
                    {
                        Buttonqd.gameObject.SetActive(true);
                        Textts.text = "";
                    }
                }
            }
        }

        void nodeclick()
        {
            FSound.playSound("sound", "soundbtn1");
            if (callback != null)
                callback(data);
        }

        public void destroy()
        {
            if (go != null)
                UnityEngine.Object.Destroy(go);
            // After destroy, callback is null, so a later nodeclick on this instance calls
            // nothing.
            go = null;
            data = null;
            callback = null;
        }
    }
}
