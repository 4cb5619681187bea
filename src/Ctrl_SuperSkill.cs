/*
 * Presents queued skill choices one at a time. Each opening takes the first Table_Evolution from
 * GData.superskill, shows three skill icons and two options through Ctrl_SuperSkillNode, and waits
 * for Button1 or Button2. Picking an option rewrites the battle's code-type list, upgrades the
 * player's skill and fires any listed events. It then calls onOpen again so the next queued entry
 * is shown. When the queue is empty the view closes and reports to the battle controller through
 * evolutionSuperSkillEnd.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace hotfix
{
    public class Ctrl_SuperSkill : ViewBase
    {
        public Image Imageiconback1 { get; set; }
        public Image ImageIcon1 { get; set; }
        public Image Imageiconback2 { get; set; }
        public Image ImageIcon2 { get; set; }
        public Image Imageiconback3 { get; set; }
        public Image ImageIcon3 { get; set; }

        public GameObject Imageskill1 { get; set; }
        public GameObject Imageskill2 { get; set; }
        public Button Button1 { get; set; }
        public Button Button2 { get; set; }

        Ctrl_SuperSkillNode node1;
        Ctrl_SuperSkillNode node2;

        /// <summary>
        /// Entry currently shown. It is removed from the queue when read, so it is never offered
        /// twice.
        /// </summary>
        Table_Evolution table;

        public override void init()
        {
            layer = 6;
            name = "Ctrl_SuperSkill";
            bag = "viewbattle";
            prefab = "View_SuperSkill";
        }

        protected override void Start()
        {
            Button1.onClick.AddListener(btnclick1);
            Button2.onClick.AddListener(btnclick2);
            node1 = new Ctrl_SuperSkillNode(Imageskill1, 1);
            node2 = new Ctrl_SuperSkillNode(Imageskill2, 2);
        }

        protected override void onOpen()
        {
            // onOpen acts as a queue step: it runs on opening and again after each choice,
            // removing one entry per call.
            if (GData.superskill.Count > 0)
            {
                table = GData.superskill[0];
                GData.superskill.RemoveAt(0);
                setData();
            }
            else
            {
                close();
                BattleManager.instance.ctrlbattle.evolutionSuperSkillEnd();
            }
        }

        void setData()
        {
            node1.setData(table);
            node2.setData(table);

            //被动技能
            int i = table.JHPFZJN * 100 + table.ZJNYQDJ;
            Table_Skill1 sk1 = TableData.getTableData("2ea92115ce8aa874eb6374a5f62c5b48", i) as Table_Skill1;
            if (sk1 != null)
            {
                ImageIcon1.sprite = Res.getSprite("viewcoms", sk1.Icon);
                Imageiconback1.sprite = Res.getSprite("viewcoms", "skillback" + sk1.BackColor.ToString());
            }
            //遍地技能
            i = table.JHPFBD1 * 100 + 1;
            Table_Skill2 sk2 = TableData.getTableData("2b02a863ead7fbb7359296ef97815082", i) as Table_Skill2;
            if (sk2 != null)
            {
                ImageIcon2.sprite = Res.getSprite("viewcoms", sk2.Icon);
                Imageiconback2.sprite = Res.getSprite("viewcoms", "skillback" + sk2.BackColor.ToString());
            }

            //遍地技能
            i = table.JHPFBD2 * 100 + 1;
            Table_Skill2 sk3 = TableData.getTableData("2b02a863ead7fbb7359296ef97815082", i) as Table_Skill2;
            if (sk3 != null)
            {
                ImageIcon3.sprite = Res.getSprite("viewcoms", sk3.Icon);
                Imageiconback3.sprite = Res.getSprite("viewcoms", "skillback" + sk3.BackColor.ToString());
            }

        }

        /// <summary>
        /// Option 1 passes JHFX1 and EventList1, and btnclick2 passes the second pair.
        /// </summary>
        void btnclick1()
        {
            evolution(table.JHFX1, table.EventList1);
        }

        void btnclick2()
        {
            evolution(table.JHFX2, table.EventList2);
        }

        void evolution(int skilltype, string elist)
        {
            //升级技能 制造奇迹
            BattlePlayerSkill skill;
            // Every entry equal to JHPFZJN is replaced by the chosen type. For example, [3, 5, 3]
            // becomes [7, 5, 7] when 7 is picked.
            for (int i = 0; i < BattleManager.instance.info.zdcodetypelist.Count; i++)
            {
                if(BattleManager.instance.info.zdcodetypelist[i] == table.JHPFZJN)
                {
                    BattleManager.instance.info.zdcodetypelist[i] = skilltype;
                }
            }

            // The returned skill's skill1 is the target of the events fired below.
            skill = BattleManager.instance.player.SuperSkillLvup(table.JHPFZJN, skilltype);
            //判断是否制造奇迹
            if (!string.IsNullOrEmpty(elist))
            {
                // elist holds '|'-separated event ids, so "4|9" looks up events 4 and 9. Each
                // piece must parse with Convert.ToInt32, and ids with no table row are skipped.
                string[] sp = elist.Split('|');
                for (int i = 0; i < sp.Length; i++)
                {
                    Table_Event table = TableData.getTableData("a4ecfc70574394990cf17bd83df499f7", Convert.ToInt32(sp[i])) as Table_Event;
                    if (table != null)
                    {
                        BattleEvent.SkillEvent(skill.skill1, table);
                    }
                }
            }
            FSound.playSound("sound", "JNJHCG");
            // Calling onOpen again shows the next queued entry, or closes the view when none are
            // left.
            onOpen();
        }
    }
}
