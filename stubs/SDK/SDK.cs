// Stand-in for the platform SDK (TapTap sign-in, anti-addiction check, HYKB identity check,
// rewarded video ads): every call answers at once through the static callbacks, as a signed-in
// adult player who watches each ad to the end.
using System;

public class SDK
{
	public static Action<int> callinit;
	public static Action<string> calllogin;
	public static Action<string> callgetAccessToken;
	public static Action<string> calllogout;
	public static Action<int> callantiAddictionCallback;
	public static Action<int> callHYKBFCMCallback;

	/// <summary>The anti-addiction answer: 500 may play, 1030 or 1095 under 18, others not verified.</summary>
	public static int antiAddictionCode = 500;
	/// <summary>The HYKB identity check's answer.</summary>
	public static int hykbCode = 0;

	private string user = "";

	public void init()
	{
		callinit(1);
	}

	public void login()
	{
		user = "player" + new Random().Next(100000, 999999);
		calllogin(user);
	}

	public void getAccessToken()
	{
		callgetAccessToken(user == "" ? "" : user + "-" + Guid.NewGuid().ToString("N"));
	}

	public void FCMStartup()
	{
		if (GameCommon.channel == 3)
			callHYKBFCMCallback(hykbCode);
		else
			callantiAddictionCallback(antiAddictionCode);
	}

	public void logout()
	{
		user = "";
		calllogout("");
	}

	/// <summary>Plays rewarded video id and reports 0, watched to the end.</summary>
	public static void rewardVideo(int id, Action<int> callback)
	{
		callback(0);
	}
}
