/*
 * Fills one skill widget from a base id and a display type. The type chooses which skill table is
 * read and which texts are shown.
 */
namespace hotfix{
    using UnityEngine;
    using UnityEngine.UI;
    //技能节点 职业
    public class Ctrl_HeroSkillNode 
    {
        public GameObject go;

        public Image ImageBack { get; set; }
        public Image ImageIcon { get; set; }
        public Text TextLv { get; set; }//等级
        public Text TextName { get; set; }//名字

        public Ctrl_HeroSkillNode(GameObject go){
            this.go = go;
            FC.UIFormat(this,go);
        }

        //type 1 技能 2 被动 3配方
        public void setData(int skilltype,int lv,int showtype){
            // The row id is the base id times 100 plus 1, for example 7 gives 701. If no row
            // matches, or showtype is not 1, 2 or 3, the widget keeps its earlier content.
            int tid2 = skilltype*100+1;
            if(showtype == 1){
                Table_Skill1 tableEvol = TableData.getTableData("2ea92115ce8aa874eb6374a5f62c5b48",tid2) as Table_Skill1;
                if(tableEvol != null){
                    TextLv.text = "等级"+lv;
                    TextName.text = tableEvol.Name;
                    ImageIcon.sprite = Res.getSprite("viewcoms",tableEvol.Icon);
                    // The background sprite name is skillback followed by the row's BackColor.
                    ImageBack.sprite = Res.getSprite("viewcoms","skillback"+tableEvol.BackColor.ToString());
                }
            }else if(showtype == 2){
                Table_Skill2 tableEvol = TableData.getTableData("2b02a863ead7fbb7359296ef97815082",tid2) as Table_Skill2;
                if(tableEvol != null){
                    TextLv.text = "";
                    TextName.text = tableEvol.Name;
                    ImageIcon.sprite = Res.getSprite("viewcoms",tableEvol.Icon);
                    ImageBack.sprite = Res.getSprite("viewcoms","skillback"+tableEvol.BackColor.ToString());
                }
            }else if(showtype == 3){
                Table_Skill1 tableEvol = TableData.getTableData("2ea92115ce8aa874eb6374a5f62c5b48",tid2) as Table_Skill1;
                if(tableEvol != null){
                    TextLv.text = "";
                    TextName.text = "";
                    ImageIcon.sprite = Res.getSprite("viewcoms",tableEvol.Icon);
                    ImageBack.sprite = Res.getSprite("viewcoms","skillback"+tableEvol.BackColor.ToString());
                }
            }
        }
    }
}
