/*
 * Fills one of the two option cards in the choice view: index 1 shows the first option of a
 * Table_Evolution and index 2 the second. Each card gets a skill name, icon, background,
 * description and up to three tag badges. The tag texts, colours and icons come from the shared
 * lists on Ctrl_LvupSkill.
 */
using UnityEngine;
using UnityEngine.UI;

namespace hotfix
{
    public class Ctrl_SuperSkillNode
    {
        public GameObject go;
        public Text Textskillname { get; set; }
        public Text TextDescribe { get; set; }
        public Image Imageiconback { get; set; }
        public Image ImageIcon { get; set; }
        public Image ImageT1 { get; set; }
        public Image ImageT2 { get; set; }
        public Image ImageT3 { get; set; }
        public Text TextT1 { get; set; }
        public Text TextT2 { get; set; }
        public Text TextT3 { get; set; }

        /// <summary>
        /// Chooses which option pair setData reads; any value other than 1 or 2 leaves the card
        /// unchanged.
        /// </summary>
        public int index = 0;

        public Ctrl_SuperSkillNode(GameObject go, int index)
        {
            this.go = go;
            this.index = index;
            FC.UIFormat(this, go);
        }

        public void setData(Table_Evolution table)
        {
            // A null table leaves the card as it was.
            if (table == null) return;
            if (index == 1)
            {
                setskill(table.JHFX1);
                TextDescribe.text = table.JHSM1;

            }
            else if (index == 2)
            {
                setskill(table.JHFX2);
                TextDescribe.text = table.JHSM2;

            }
        }

        void setskill(int skilltype)
        {
            // Option skills are looked up at level 1; for example, skill type 7 gives id 701. If
            // no row matches, nothing that setskill fills is updated.
            int skillid = skilltype* 100 + 1;
            Table_Skill1 sk = TableData.getTableData("2ea92115ce8aa874eb6374a5f62c5b48", skillid) as Table_Skill1;
            if (sk != null)
            {
                Textskillname.text = sk.Name;
                ImageIcon.sprite = Res.getSprite("viewcoms", sk.Icon);
                Imageiconback.sprite = Res.getSprite("viewcoms", "skillback" + sk.BackColor.ToString());

                ImageT1.gameObject.SetActive(true);
                // AtkType 1 uses entry 0 of the first tag lists, and every other value uses entry
                // 1.
                if (sk.AtkType == 1)
                {
                    TextT1.text = Ctrl_LvupSkill.stringlist1[0];
                    TextT1.color = Ctrl_LvupSkill.colorlsit1[0];
                    ImageT1.sprite = Res.getSprite("viewbattle", Ctrl_LvupSkill.iconlist1[0]);
                }
                else
                {
                    TextT1.text = Ctrl_LvupSkill.stringlist1[1];
                    TextT1.color = Ctrl_LvupSkill.colorlsit1[1];
                    ImageT1.sprite = Res.getSprite("viewbattle", Ctrl_LvupSkill.iconlist1[1]);
                }
                ImageT2.gameObject.SetActive(true);
                // Element indexes the second tag lists directly, so it must be within their range.
                TextT2.text = Ctrl_LvupSkill.stringlist2[sk.Element];
                TextT2.color = Ctrl_LvupSkill.colorlsit2[sk.Element];
                ImageT2.sprite = Res.getSprite("viewbattle", Ctrl_LvupSkill.iconlist2[sk.Element]);
                // The third badge is visible only for ArmsType above 0, but its text is set from
                // stringlist3 for every value, including 0.
                ImageT3.gameObject.SetActive((sk.ArmsType > 0));
                TextT3.text = Ctrl_LvupSkill.stringlist3[sk.ArmsType];


            }
        }
    }
}
