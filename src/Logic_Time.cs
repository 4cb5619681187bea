namespace hotfix
{
	public class Logic_Time
	{
		/// <summary>Seconds as minutes and seconds, "mm:ss".</summary>
		public static string getTimeFM(int seconds)
		{
			if (seconds < 0) seconds = 0;
			return (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
		}

		/// <summary>Seconds as a count of seconds.</summary>
		public static string getTimeM(int seconds)
		{
			if (seconds < 0) seconds = 0;
			return seconds.ToString();
		}
	}
}
