namespace hotfix
{
	/// <summary>Names of the files the game fetches and the save settings.</summary>
	public class Common
	{
		/// <summary>Notices under GameCommon.res + "NEWS/": maintenance, updates, history, server closed.</summary>
		public static string WHGG = "WHGG.txt";
		public static string UPDATE = "UPDATE.txt";
		public static string HISTORY = "HISTORY.txt";
		public static string GFTS = "GFTS.txt";

		/// <summary>Table files: rows, rows of the TapTap build, headers, and the serialized file of mode 3.</summary>
		public static string configbase = "Ng7Config.json";
		public static string configtaptap = "Ng7Config.json";
		public static string confighead = "Ng7Config2.json";
		public static string tableconfig = "tableconfig.json";

		/// <summary>How tables load: 1 from Resources, 2 downloaded, 3 from the serialized file (setting GAME_TABLE_MODE).</summary>
		public static int mode = GameCommon.tablemode;

		/// <summary>A saved battle of another version is not offered.</summary>
		public static int savedataversion = 1;
	}
}
