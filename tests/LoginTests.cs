/*
 * These tests drive the login screen for each channel passed to Game: 0 logs in by uid, 1 by
 * TapTap through the SDK's access token and anti-addiction check, and 2 and 3 by a phone code.
 * Success is judged by Ctrl_Home opening and by a session appearing in the server's Sessions.
 * PhoneLogin reads the code the server recorded in SmsCodes, so no real message is needed. One
 * test restarts the server on the same state file in the middle of play and checks that the
 * account carries on.
 */
using System.IO;
using GameServer;
using hotfix;
using UnityEngine;
using Xunit;

public class LoginTests
{
	/// <summary>Asks a code for the phone, types the one the server sent and logs in.</summary>
	static void PhoneLogin(Game game, string phone)
	{
		game.Type("InputFieldOfficial1", phone);
		game.Click("ButtonOfficialgetYZM");
		game.Type("InputFieldOfficial2", game.server.SmsCodes[phone]);
		// Every phone or saved-token login click in these tests comes after Engine.Step(150).
		Engine.Step(150);
		game.Click("ButtonOfficialLogin");
	}

	[Fact]
	public void StartShowsTheLoginOfTheChannel() => Isolated.Run(StartShowsTheLoginOfTheChannelBody);

	static void StartShowsTheLoginOfTheChannelBody()
	{
		// Channel 0 shows the uid login group only, with the TapTap and official groups hidden.
		Game game = new Game(channel: 0);
		Assert.True(game.IsOpen("Ctrl_Login"));
		Assert.True(game.Shows("loginGroup"));
		Assert.True(game.Shows("InputField1"));
		Assert.False(game.Shows("taptapGroup"));
		Assert.False(game.Shows("officialGroup"));

		// An empty uid sends nothing: no session is made and the login screen stays.
		game.Click("Button1");
		Assert.Empty(game.server.Sessions);
		Assert.True(game.IsOpen("Ctrl_Login"));
	}

	[Fact]
	public void TapTapLogin() => Isolated.Run(TapTapLoginBody);

	static void TapTapLoginBody()
	{
		Game game = new Game(channel: 1);
		Assert.True(game.Shows("taptapGroup"));
		// With no access token the button comes back for another try.
		System.Action<string> token = SDK.callgetAccessToken;
		SDK.callgetAccessToken = v => token("");
		game.Click("ButtonTaptap");
		Assert.Equal("无法TapTap失败", game.Text("Textloading"));
		SDK.callgetAccessToken = token;
		game.Click("ButtonTaptap");
		Assert.True(game.IsOpen("Ctrl_Home"));
		Assert.Single(game.server.Sessions);
	}

	[Fact]
	public void AFailedGameStartStaysOnTheLogin() => Isolated.Run(AFailedGameStartStaysOnTheLoginBody);

	static void AFailedGameStartStaysOnTheLoginBody()
	{
		// Tables downloaded (mode 2) take frames between the login and 1001; the session ends then.
		Common.mode = 2;
		Game game = new Game();
		game.Type("InputField1", "player1");
		Assert.True(Engine.Click("Button1"));
		// A non-empty Http.sid shows the login reply has arrived; clearing Sessions right after
		// makes the server no longer know that session.
		Assert.True(Engine.RunUntil(() => Http.sid != "", 2000));
		game.server.Sessions.Clear();
		// The wait ends on either outcome, so a wrong result fails the asserts instead of running
		// the full 2000 steps.
		Engine.RunUntil(() => game.IsOpen("Ctrl_Home") || game.Text("Textloading") == "登录失败", 2000);
		Assert.False(game.IsOpen("Ctrl_Home"));
		Assert.Equal("登录失败", game.Text("Textloading"));
	}

	[Fact]
	public void TapTapUnder18SeesTheNotice() => Isolated.Run(TapTapUnder18SeesTheNoticeBody);

	static void TapTapUnder18SeesTheNoticeBody()
	{
		// With this code set before Game is made, the TapTap tap stops at the under-18 notice, and
		// no session is made.
		SDK.antiAddictionCode = 1030;
		Game game = new Game(channel: 1);
		game.Click("ButtonTaptap");
		Assert.True(game.Shows("Image_tishi"));
		Assert.Contains("18", game.Text("Texttishi"));
		Assert.Empty(game.server.Sessions);
		Assert.True(game.IsOpen("Ctrl_Login"));
	}

	[Fact]
	public void PhoneLoginThenSavedTokenThenPhoneForm() => Isolated.Run(PhoneLoginThenSavedTokenThenPhoneFormBody);

	static void PhoneLoginThenSavedTokenThenPhoneFormBody()
	{
		Game game = new Game(channel: 2);
		Assert.True(game.Shows("ImageOfficialLogin"));
		PhoneLogin(game, "13800000000");
		Assert.True(game.IsOpen("Ctrl_Home"));
		// A successful phone login saves the number as the first entry of GameSite.stringList.
		Assert.Equal("13800000000", Logic_IO.GameSite.stringList[0]);

		// Switching account comes back to the login screen, which offers the saved token.
		game.Click("ButtonSet");
		// Logging out from the settings returns to the login screen.
		SDKmanager.Instance.SDK.logout();
		game.Idle();
		Assert.True(game.IsOpen("Ctrl_Login"));
		Assert.True(game.Shows("ImageOfficialLogin2"));
		// The saved-token panel shows the saved number and logs in without a new code.
		Assert.Equal("13800000000", game.Text("Textshoujihao"));
		Engine.Step(150);
		game.Click("ButtonOfficialLogin2");
		Assert.True(game.IsOpen("Ctrl_Home"));

		// Forgetting the phone goes back to the phone form.
		game.Click("ButtonSet");
		SDKmanager.Instance.SDK.logout();
		game.Idle();
		// ButtonOfficialZHQH drops the saved number and shows the phone input form again.
		game.Click("ButtonOfficialZHQH");
		Assert.True(game.Shows("InputFieldOfficial1"));
		Assert.False(game.Shows("ImageOfficialLogin2"));
	}

	[Fact]
	public void ANewServerOnTheSameStateFileGoesOn() => Isolated.Run(ANewServerOnTheSameStateFileGoesOnBody);

	static void ANewServerOnTheSameStateFileGoesOnBody()
	{
		// A fresh temp folder per run means the state file starts absent.
		string state = Path.Combine(Path.GetTempPath(), "state-" + System.Guid.NewGuid().ToString("N"), "server.json");
		Game game = new Game(channel: 2, server: new Server(null, state));
		PhoneLogin(game, "13800000000");
		// This unlocks hero 102, spending 500 of the 1000 gold, and then starts a battle.
		game.Click("ButtonJob");
		((Ctrl_Job)FView.getView("Ctrl_Job")).nodelist[1].Button1.onClick.Invoke();
		game.Idle();
		game.Click("Buttonjiesuo");
		game.Click("View_Job/ButtonStart");
		game.Click("View_LevelNode/ImageIcon");
		game.Click("View_LevelInfo/ButtonStart");

		// The server restarts on its file during the battle; a day has passed since the energy purchases.
		int port = game.server.Port;
		game.server.Stop();
		game.server = new Server(null, state);
		// An older purchase day with a count of 0 is what the check at the end sees restored to 3
		// after the next login.
		game.server.Account.energyBuyDay = "2000-01-01";
		game.server.Account.user.energyBuyCount = 0;
		game.server.Start(port);
		game.Click("Buttonyszt");
		game.Click("View_Pause/Buttonexit");
		game.Click("Buttonts2");
		Assert.True(Engine.RunUntil(() => game.Shows("View_Win/Buttonexit"), 600));
		game.Click("View_Win/Buttonexit");
		Player hero = game.server.Account.playerlist[1];
		// The hero unlocked before the restart is still at index 1 with TID 102, and it has gained
		// 20 mastery from the finished battle.
		Assert.Equal((102, 20), (hero.TID, hero.sld));
		Assert.Equal("500", game.Text("Textgold"));

		game.Click("ButtonSet");
		SDKmanager.Instance.SDK.logout();
		game.Idle();
		Engine.Step(150);
		game.Click("ButtonOfficialLogin2");
		Assert.True(game.IsOpen("Ctrl_Home"));
		Assert.Equal(3, GData.user.energyBuyCount);
	}

	[Fact]
	public void WrongCodeAndEmptyPhoneAreRefused() => Isolated.Run(WrongCodeAndEmptyPhoneAreRefusedBody);

	static void WrongCodeAndEmptyPhoneAreRefusedBody()
	{
		Game game = new Game(channel: 2);
		game.Click("ButtonOfficialgetYZM");
		// With the phone field empty, asking for a code shows the enter-phone message and no code
		// is recorded.
		Assert.Equal("请输入手机号码", game.Text("Textmsg"));
		Assert.Empty(game.server.SmsCodes);

		game.Type("InputFieldOfficial1", "13800000000");
		game.Click("ButtonOfficialgetYZM");
		// Whatever code the server sent, the other of the two values is typed, so the code is
		// always wrong.
		game.Type("InputFieldOfficial2", "000000" == game.server.SmsCodes["13800000000"] ? "111111" : "000000");
		Engine.Step(150);
		game.Click("ButtonOfficialLogin");
		Assert.True(game.IsOpen("Ctrl_Login"));
		Assert.Empty(game.server.Sessions);
	}

	[Fact]
	public void HykbCheckLeadsToThePhoneLogin() => Isolated.Run(HykbCheckLeadsToThePhoneLoginBody);

	static void HykbCheckLeadsToThePhoneLoginBody()
	{
		Game game = new Game(channel: 3);
		// Channel 3 shows the official group and logs in by phone just as channel 2 does.
		Assert.True(game.Shows("officialGroup"));
		PhoneLogin(game, "13900000000");
		Assert.True(game.IsOpen("Ctrl_Home"));
	}

	[Fact]
	public void MaintenanceNoticeStopsLogin() => Isolated.Run(MaintenanceNoticeStopsLoginBody);

	static void MaintenanceNoticeStopsLoginBody()
	{
		// The server gets its own data folder: a copy of account.json plus a WHGG.txt notice,
		// which makes Ctrl_NewsServerClose open on start.
		string dir = Path.Combine(Path.GetTempPath(), "server-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(dir, "NEWS"));
		File.Copy(Path.Combine(System.AppContext.BaseDirectory, "account.json"), Path.Combine(dir, "account.json"));
		File.WriteAllText(Path.Combine(dir, "NEWS", "WHGG.txt"), "停机维护中，预计两小时");
		Game game = new Game(server: new Server(dir));
		Assert.True(game.IsOpen("Ctrl_NewsServerClose"));
		Assert.Equal("停机维护中，预计两小时", game.Text("Content"));

		game.Type("InputField1", "player1");
		Assert.True(Engine.Click("View_Login/Button1"));
		game.Idle();
		// Under the notice, the login click sends nothing, so no session exists and the login
		// screen stays.
		Assert.Empty(game.server.Sessions);
		Assert.True(game.IsOpen("Ctrl_Login"));

		// Its back button quits the game.
		game.Click("View_NewsServerClose/Button_back");
		Assert.True(Engine.QuitRequested);
	}
}
