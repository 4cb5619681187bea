using System.Collections.Generic;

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
	}
}
