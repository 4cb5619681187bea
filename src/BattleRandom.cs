using System;

namespace hotfix
{
	/// <summary>The battle's dice.</summary>
	public class BattleRandom
	{
		static Random rand = new Random();

		/// <summary>0 to 1.</summary>
		public static float random()
		{
			return (float)rand.NextDouble();
		}

		/// <summary>0 to 99, compared with percentages.</summary>
		public static int random100()
		{
			return rand.Next(100);
		}

		/// <summary>An index 0 to count-1.</summary>
		public static int randomCount(int count)
		{
			return rand.Next(count);
		}

		/// <summary>Between a and b.</summary>
		public static float randomQJ(float a, float b)
		{
			return a + random() * (b - a);
		}

		/// <summary>Between -v and v.</summary>
		public static float randomZF(float v)
		{
			return randomQJ(-v, v);
		}
	}
}
