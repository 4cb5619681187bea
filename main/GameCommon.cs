using System;

/// <summary>
/// The host's settings. Each can be set from the environment; the addresses default to this
/// machine.
/// </summary>
public static class GameCommon
{
	/// <summary>0 plain uid login, 1 TapTap, 2 phone login, 3 HYKB.</summary>
	public static int channel = setting("GAME_CHANNEL", 0);
	/// <summary>1 lists every hero, test ones included.</summary>
	public static int bagtype = setting("GAME_BAGTYPE", 0);
	/// <summary>How tables load (hotfix.Common.mode): 1 from Resources, 2 downloaded from res, 3 from the serialized file.</summary>
	public static int tablemode = setting("GAME_TABLE_MODE", 1);
	/// <summary>The game server's address; requests go to url + "?" + number.</summary>
	public static string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:8870/";
	/// <summary>The resource host: notices under NEWS/ and the table configs.</summary>
	public static string res = Environment.GetEnvironmentVariable("GAME_RES_URL") ?? url;

	/// <summary>The last message shown, for whoever draws the host's message box.</summary>
	public static string lastmsg = "";
	public static Action<string> onmsg;

	public static void showmsg(string msg)
	{
		lastmsg = msg;
		if (onmsg != null) onmsg(msg);
	}

	static int setting(string name, int value)
	{
		string s = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(s) ? value : Convert.ToInt32(s);
	}
}
