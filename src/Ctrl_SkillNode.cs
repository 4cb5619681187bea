/*
 * Fills one skill slot from a BattlePlayerSkill. It looks up the level, icon and background in one
 * of two tables chosen by the skill's type, and a null skill shows an empty slot.
 */
using UnityEngine;
using UnityEngine.UI;

namespace hotfix
{
    public class Ctrl_SkillNode
    {
        public GameObject go;
        public Text TextLv { get; set; }
        public Image ImageBack { get; set; }
        public Image ImageIcon { get; set; }

        public Ctrl_SkillNode(GameObject go)
        {
            this.go = go;
            FC.UIFormat(this, go);
        }

        public void setData(BattlePlayerSkill data)
        {
            // Empty slot: icon hidden, no level text and the default background skillback1.
            if (data == null)
            {
                ImageIcon.gameObject.SetActive(false);
                TextLv.text = "";
                ImageBack.sprite = Res.getSprite("viewcoms", "skillback1");
            }
            else
            {
                ImageIcon.gameObject.SetActive(true);
                // Types 1 and 2 read different tables by data.tid. For any other type, or when the
                // lookup finds no row, the icon is made visible but the text and sprites keep
                // their earlier values.
                if (data.type == 1)
                {
                    Table_Skill1 table= TableData.getTableData("2ea92115ce8aa874eb6374a5f62c5b48", data.tid) as Table_Skill1;
                    if (table != null)
                    {
                        TextLv.text = table.Lv.ToString() + "级";
                        ImageIcon.sprite = Res.getSprite("viewcoms", table.Icon);
                        // The background sprite name is built from the colour number; for example,
                        // BackColor 3 gives "skillback3".
                        ImageBack.sprite = Res.getSprite("viewcoms", "skillback"+ table.BackColor.ToString());
                    }

                }
                else if (data.type == 2)
                {
                    Table_Skill2 table = TableData.getTableData("2b02a863ead7fbb7359296ef97815082", data.tid) as Table_Skill2;
                    if (table != null)
                    {
                        TextLv.text = table.Lv.ToString() + "级";
                        ImageIcon.sprite = Res.getSprite("viewcoms", table.Icon);
                        ImageBack.sprite = Res.getSprite("viewcoms", "skillback" + table.BackColor.ToString());
                    }
                }
            }
        }
    }
}
