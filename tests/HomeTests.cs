/*
 * These tests check the home screen after login and the panels it opens: the account values it
 * shows, the news tabs, energy purchase and refresh, the saved volume setting, the closed-server
 * notice, and loading tables by download or from a serialized file. Each body runs isolated, so a
 * static setting like Common.mode, set at its start, holds only for that test. Values the server's
 * Account is given before Login are the ones the client then loads and shows.
 */
using System.IO;
using System.Linq;
using hotfix;
using HotBag;
using UnityEngine;
using Xunit;

public class HomeTests
{
	[Fact]
	public void UidLoginReachesHomeWithTheAccount() => Isolated.Run(UidLoginReachesHomeWithTheAccountBody);

	static void UidLoginReachesHomeWithTheAccountBody()
	{
		Game game = new Game();
		game.Login();
		// After login, Ctrl_Black is open and Ctrl_Login is closed.
		Assert.True(game.IsOpen("Ctrl_Black"));
		Assert.False(game.IsOpen("Ctrl_Login"));
		// The starting account has 1000 gold, 30 of 30 energy and a single hero.
		Assert.Equal("1000", game.Text("Textgold"));
		Assert.Equal("30/30", game.Text("Textenergy"));
		Assert.Single(GData.playerlist);

		// An idle hero meets the first job's need, and the bag is far from full.
		Assert.True(game.Shows("View_HongDianEmploy"));
		Assert.False(game.Shows("View_HongDianEquip"));
		game.Click("ButtonEmploy");
		Assert.True(game.IsOpen("Ctrl_Employ"));
		// Opening the employ view closes Ctrl_Home.
		Assert.False(game.IsOpen("Ctrl_Home"));
	}

	[Fact]
	public void NewsTabsShowTheTwoTexts() => Isolated.Run(NewsTabsShowTheTwoTextsBody);

	static void NewsTabsShowTheTwoTextsBody()
	{
		Game game = new Game();
		game.Login();
		// Both news texts are read from the NEWS folder of the server's data directory: UPDATE on
		// the first tab, HISTORY on the second.
		string dir = Path.Combine(game.server.DataDir, "NEWS");
		Assert.True(game.IsOpen("Ctrl_News"));
		Assert.Equal(File.ReadAllText(Path.Combine(dir, "UPDATE.txt")), game.Text("Content"));
		Assert.True(Engine.Click("View_News/Button2"));
		game.Idle();
		Assert.Equal(File.ReadAllText(Path.Combine(dir, "HISTORY.txt")), game.Text("Content"));
		game.Click("Button_back");
		Assert.False(game.IsOpen("Ctrl_News"));
	}

	[Fact]
	public void EnergyBoughtByAdRaisesIt() => Isolated.Run(EnergyBoughtByAdRaisesItBody);

	static void EnergyBoughtByAdRaisesItBody()
	{
		Game game = new Game();
		game.server.Account.user.energy = 10;
		game.Login();
		Assert.Equal("10/30", game.Text("Textenergy"));
		game.Click("ButtonAddTili");
		// All 3 of the day's purchases are left at first.
		Assert.Contains("3/3", game.Text("Textbuycount"));
		// A second tap before the reply buys nothing more.
		Assert.True(Engine.Click("View_AddTili/Button1"));
		Assert.True(Engine.Click("View_AddTili/Button1"));
		game.Idle();
		// One purchase raises energy from 10 to 20 and lowers energyBuyCount from 3 to 2, so the
		// count is the purchases left.
		Assert.Equal("20/30", game.Text("Textenergy"));
		Assert.Equal(2, GData.user.energyBuyCount);
		Assert.False(game.IsOpen("Ctrl_AddTili"));
	}

	[Fact]
	public void FullEnergyIsNotBought() => Isolated.Run(FullEnergyIsNotBoughtBody);

	static void FullEnergyIsNotBoughtBody()
	{
		Game game = new Game();
		game.Login();
		game.Click("ButtonAddTili");
		Assert.True(Engine.Click("View_AddTili/Button1"));
		game.Idle();
		// At 30/30 the purchase is refused, and the server's count of purchases left stays at 3.
		Assert.Equal("体力值已满", game.Text("Textmsg"));
		Assert.Equal(3, game.server.Account.user.energyBuyCount);
	}

	[Fact]
	public void EnergyRefreshesWhenItsTimeRunsOut() => Isolated.Run(EnergyRefreshesWhenItsTimeRunsOutBody);

	static void EnergyRefreshesWhenItsTimeRunsOutBody()
	{
		Game game = new Game();
		game.server.Account.user.energy = 10;
		game.Login();
		// The server's period is over; the client asks when its own count runs out.
		game.server.Account.energyStamp -= 300;
		GData.user.etime = 1;
		Engine.Step(130);
		game.Idle();
		// One refresh adds a single point: 10 becomes 11.
		Assert.Equal("11/30", game.Text("Textenergy"));
	}

	[Fact]
	public void TablesLoadByDownloadAndFromTheSerializedFile() => Isolated.Run(TablesLoadByDownloadAndFromTheSerializedFileBody);

	static void TablesLoadByDownloadAndFromTheSerializedFileBody()
	{
		// Mode 2 loads the tables by download during login.
		Common.mode = 2;
		Game game = new Game();
		game.Login();
		Assert.Equal(4, TableData.getTableList(TableNames.Table_Player).Count);

		// The serialized file of the loaded tables, with a hero renamed, is what mode 3 reads, every field of it.
		(TableData.getTableList(TableNames.Table_Player)[1] as Table_Player).Name = "改名";
		// The snapshot is taken after the rename, so it is the state that the file must reproduce.
		string before = Rows();
		SerializableTableAll all = TableLogic.exportTableData();
		GameSaveData.saveTable(HotBagConfig.DataPath + Common.tableconfig, all);
		(TableData.getTableList(TableNames.Table_Player)[1] as Table_Player).Name = "";
		Common.mode = 3;
		bool done = false;
		// The callback sets done only when loadTable reports result 0; RunUntil then waits at most
		// 100 steps for it.
		TableLoading.loadTable(r => done = r == 0);
		Assert.True(Engine.RunUntil(() => done, 100));
		Assert.Equal("改名", (TableData.getTableList(TableNames.Table_Player)[1] as Table_Player).Name);
		// The full field dump must match the snapshot, not just the renamed field.
		Assert.Equal(before, Rows());
	}

	/// <summary>Every field of every row of every table but the raw JSON row, a line a row.</summary>
	static string Rows()
	{
		// Rows are taken in TableNames.list order, and each row's public fields are read by
		// reflection as name=value, joined by "|" with one row per line.
		return string.Join("\n", TableNames.list.SelectMany(TableData.getTableList)
			.Select(r => string.Join("|", r.GetType().GetFields().Where(f => f.Name != "data").Select(f => f.Name + "=" + f.GetValue(r)))));
	}

	[Fact]
	public void SettingsKeepTheVolumeAndCopyTheId() => Isolated.Run(SettingsKeepTheVolumeAndCopyTheIdBody);

	static void SettingsKeepTheVolumeAndCopyTheIdBody()
	{
		Game game = new Game();
		game.Login();
		game.Click("ButtonSet");
		// The settings view shows account id 10001, and Button1 copies it to the system clipboard.
		Assert.Equal("10001", game.Text("TextID"));
		Assert.True(Engine.Click("View_GameSetting/Button1"));
		Assert.Equal("10001", GUIUtility.systemCopyBuffer);

		Engine.Find("Slider1").GetComponent<UnityEngine.UI.Slider>().value = 0.3f;
		game.Idle();
		game.Click("View_GameSetting/Image_back");
		Assert.False(game.IsOpen("Ctrl_GameSetting"));
		// Reading the config again from storage shows that the volume was saved when the view
		// closed, not just kept in memory.
		Logic_IO.readGameConfig();
		Assert.Equal(0.3f, Logic_IO.GameSite.floatList[0]);
		game.Click("ButtonSet");
		// When the settings open again, the slider gets back the saved 0.3.
		Assert.Equal(0.3f, Engine.Find("Slider1").GetComponent<UnityEngine.UI.Slider>().value);
	}

	[Fact]
	public void ClosedServerShowsItsNotice() => Isolated.Run(ClosedServerShowsItsNoticeBody);

	static void ClosedServerShowsItsNoticeBody()
	{
		Game game = new Game();
		game.server.Account.user.energy = 10;
		game.Login();
		// The server is closed only after login, so the energy purchase is the request that meets
		// it.
		game.server.Closed = true;
		game.Click("ButtonAddTili");
		game.Click("View_AddTili/Button1");
		Assert.True(GData.serverclose);
		Assert.True(game.IsOpen("Ctrl_ServerClose"));
		Assert.Equal(File.ReadAllText(Path.Combine(game.server.DataDir, "NEWS", "GFTS.txt")).Trim(), game.Text("View_ServerClose/Content"));
		// The refused purchase leaves the client's energy at 10.
		Assert.Equal(10, GData.user.energy);
	}
}
