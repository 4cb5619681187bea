using LitJson;
using System.Collections.Generic;
using UnityEngine;

namespace hotfix
{
    public class Logic_Hero
    {
        /// <summary>
        /// The mastery level reached with allsld mastery (the last Table_EXlvlup row whose HJ it
        /// reaches), the mastery past it and the mastery that level needs for the next.
        /// </summary>
        public static HeroLVAndSLD getHeroLVAndSLD(int allsld)
        {
            HeroLVAndSLD data = new HeroLVAndSLD();
            data.allsld = allsld;
            List<TableBase> list = TableData.getTableList(TableNames.Table_EXlvlup);
            data.lvmax = list.Count;
            for (int i = 0; i < list.Count; i++)
            {
                Table_EXlvlup table = list[i] as Table_EXlvlup;
                if (allsld < table.HJ) break;
                data.lv = table.ID;
                data.sld = allsld - table.HJ;
                data.sldmax = table.SJSXSLD;
            }
            return data;
        }

        /// <summary>
        /// Whether the hero in battle has the evolution's recipe: its main skill at level ZJNYQDJ
        /// or more and both passives (a 0 passive is not needed).
        /// </summary>
        public static bool canSuperSkillLvUp(BC_Player player, Table_Evolution evo)
        {
            BattlePlayerSkill main = player.getBPSkill(evo.JHPFZJN);
            if (main == null || main.lv < evo.ZJNYQDJ) return false;
            if (evo.JHPFBD1 > 0 && player.getBPSkill(evo.JHPFBD1) == null) return false;
            return evo.JHPFBD2 <= 0 || player.getBPSkill(evo.JHPFBD2) != null;
        }
    }

    /// <summary>
    /// Level and sld values for a hero, with their caps and running total.
    /// </summary>
    public class HeroLVAndSLD
    {
        public int allsld;
        public int sld;
        public int sldmax;
        public int lv;
        public int lvmax;
    }


    /// <summary>
    /// Active and passive skill ids, kept together with their evolution rows.
    /// </summary>
    public class HeroSuperSkill
    {
        public List<int> zdskilllist= new List<int>();
        public List<int> bdskilllist= new List<int>();
        public List<Table_Evolution> tablelist =new List<Table_Evolution>();
    }
}
