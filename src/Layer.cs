namespace hotfix
{
	/// <summary>UI layers beside the numbered ones the views set (2 top bar, 3 pages, 6 and 7 pop-ups, 10 loading).</summary>
	public class Layer
	{
		/// <summary>The battle joystick, over the battle page and under its pop-ups.</summary>
		public const int fixScreen = 4;
		/// <summary>Toasts.</summary>
		public const int center = 8;
		/// <summary>Network and battle warnings, banners.</summary>
		public const int fixCenter = 9;
	}

	/// <summary>Message types for FC.log.</summary>
	public enum color
	{
		white = 0,
		red = 1,
	}

	/// <summary>The ret codes of a server reply.</summary>
	public enum ERROR
	{
		OK = 0,
		FAIL = 1,
		NOLOGIN = 2,
		SERVERCLOSE = 100,
	}
}
