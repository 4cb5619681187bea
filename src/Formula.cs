using System.Collections.Generic;
using System.Linq;

namespace hotfix
{
	/// <summary>Battle rolls.</summary>
	public class Formula
	{
		/// <summary>
		/// The drop of a Rewards string (one Table_RewardConfig id; "" or "0" none): one roll of
		/// 0..99 walks P1..P9 as cumulative percents and gives that RewardN, or nothing past the sum.
		/// </summary>
		public static List<int> getReward(string rewards)
		{
			List<int> list = new List<int>();
			int id;
			if (!int.TryParse(rewards, out id)) return list;
			Table_RewardConfig t = TableData.getTableData(TableNames.Table_RewardConfig, id) as Table_RewardConfig;
			if (t == null) return list;
			int[] items = { t.Reward1, t.Reward2, t.Reward3, t.Reward4, t.Reward5, t.Reward6, t.Reward7, t.Reward8, t.Reward9 };
			int[] pr = { t.P1, t.P2, t.P3, t.P4, t.P5, t.P6, t.P7, t.P8, t.P9 };
			int roll = BattleRandom.random100();
			for (int i = 0; i < 9; i++)
			{
				roll -= pr[i];
				if (roll < 0)
				{
					if (items[i] > 0) list.Add(items[i]);
					break;
				}
			}
			return list;
		}

		/// <summary>
		/// The level-up choice: up to 3 cards drawn by their rows' SkillPR, one per code type, from the
		/// active types zdlist and the passive types bdlist (see next); the drumstick when none is left.
		/// </summary>
		public static List<SkillPR> extractSkillLvUp(BC_Player player, List<int> zdlist, List<int> bdlist, int zdmax, int bdmax)
		{
			List<SkillPR> pool = new List<SkillPR>();
			foreach (int c in zdlist) next(pool, player, 1, c, zdmax, false);
			foreach (int c in bdlist) next(pool, player, 2, c, bdmax, false);
			return draw(pool, 3);
		}

		/// <summary>The magic box: as the level-up choice, from the passives whose rows have BoxGet only.</summary>
		public static List<SkillPR> extractSkillMagicBox(BC_Player player, List<int> bdlist, int zdmax, int bdmax)
		{
			List<SkillPR> pool = new List<SkillPR>();
			foreach (int c in bdlist) next(pool, player, 2, c, bdmax, true);
			return draw(pool, 3);
		}

		/// <summary>
		/// The gold box: 5 cards on a super open (maxcount), else a roll of 0..99 plus boxa gives 5 from
		/// 150, 3 from 70, else 1. Each card is one more level of a skill the hero has below its MaxLv
		/// (a skill may come again, a level higher); the drumstick when none is left.
		/// </summary>
		public static List<SkillPR> extractSkillGoldBox(BC_Player player, int boxa, bool maxcount)
		{
			int roll = BattleRandom.random100() + boxa;
			int count = maxcount || roll >= 150 ? 5 : roll >= 70 ? 3 : 1;
			Dictionary<BattlePlayerSkill, int> lv = player.skilllist.ToDictionary(s => s, s => s.lv);
			List<SkillPR> list = new List<SkillPR>();
			for (int i = 0; i < count; i++)
			{
				List<BattlePlayerSkill> can = player.skilllist.FindAll(s => lv[s] < s.maxlv);
				if (can.Count == 0)
				{
					list.Add(drumstick());
					continue;
				}
				BattlePlayerSkill s = can[BattleRandom.randomCount(can.Count)];
				lv[s]++;
				list.Add(new SkillPR { type = s.type, codetype = s.codetype, id = s.codetype * 100 + lv[s] });
			}
			return list;
		}

		/// <summary>
		/// Adds to pool what code type c of kind type (1 Table_Skill1, 2 Table_Skill2) gives the hero: the
		/// next level of its skill below MaxLv, or level 1 while fewer than max skills of that kind show;
		/// weighted by the row's SkillPR (and for a box only rows with BoxGet).
		/// </summary>
		static void next(List<SkillPR> pool, BC_Player player, int type, int c, int max, bool box)
		{
			BattlePlayerSkill s = player.getBPSkill(c);
			if (s == null ? player.skilllist.Count(k => k.type == type && k.showType == 1) >= max : s.lv >= s.maxlv) return;
			int id = c * 100 + (s == null ? 1 : s.lv + 1);
			TableBase t = TableData.getTableData(type == 1 ? TableNames.Table_Skill1 : TableNames.Table_Skill2, id);
			Table_Skill2 t2 = t as Table_Skill2;
			int pr = t is Table_Skill1 t1 ? t1.SkillPR : t2 != null && (!box || t2.BoxGet > 0) ? t2.SkillPR : 0;
			if (pr > 0) pool.Add(new SkillPR { type = type, id = id, codetype = c, pr = pr });
		}

		/// <summary>Up to count entries of pool, each drawn by weight pr and not again; the drumstick for an empty pool.</summary>
		static List<SkillPR> draw(List<SkillPR> pool, int count)
		{
			List<SkillPR> list = new List<SkillPR>();
			while (list.Count < count && pool.Count > 0)
			{
				int r = BattleRandom.randomCount(pool.Sum(p => p.pr));
				int i = 0;
				while (r >= pool[i].pr)
				{
					r -= pool[i].pr;
					i++;
				}
				list.Add(pool[i]);
				pool.RemoveAt(i);
			}
			if (list.Count == 0) list.Add(drumstick());
			return list;
		}

		/// <summary>The drumstick card (type 3, the heal item 104001): 20% HP instead of a skill.</summary>
		static SkillPR drumstick()
		{
			return new SkillPR { type = 3, id = 104001 };
		}
	}
}
