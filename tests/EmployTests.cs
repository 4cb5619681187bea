/*
 * Tests the job screen: sending a free hero to job 1, ending a job for its wage (twice that after
 * an ad), and offering only heroes whose gear level meets the job's need. Account state set on the
 * server before Login reaches the client. Each test checks that the server account, the GData copy
 * and the screen text agree.
 */
using GameServer;
using hotfix;
using UnityEngine;
using Xunit;

public class EmployTests
{
	[Fact]
	public void SendHeroToJob() => Isolated.Run(SendHeroToJobBody);

	static void SendHeroToJobBody()
	{
		Game game = new Game();
		game.Login();
		game.Click("ButtonEmploy");
		Assert.True(game.Shows("Imagelock"));        // jobs 2 and 3 are not opened
		Assert.True(game.Shows("View_HongDian"));    // a free hero meets job 1's need
		game.Click("Buttonhero");
		Assert.Equal("雇佣条件：装备等级0", game.Text("Texttitle1"));
		game.Click("Buttonqd");

		GameServer.Employ job = game.server.Account.employlist[0];
		Assert.Equal(1, job.working);
		Assert.Equal(1, job.PlayerID);
		Assert.Equal(1, game.server.Account.playerlist[0].working);
		Assert.Equal(1, GData.playerlist[0].working);
		Assert.False(game.Shows("ChooseHero"));
		Assert.False(game.Shows("Buttonhero"));
		Assert.True(game.Shows("Buttonend"));
		Assert.Contains("打工中", game.Text("Textstate"));
		Assert.False(game.Shows("View_HongDian"));
	}

	[Fact]
	public void EndJobPaysTheWage() => Isolated.Run(EndJobPaysTheWageBody);

	static void EndJobPaysTheWageBody()
	{
		Game game = new Game();
		Account a = game.server.Account;
		// Job and hero are both marked working before Login, so the screen opens with the job
		// underway.
		a.employlist[0].working = a.playerlist[0].working = 1;
		a.employlist[0].PlayerID = 1;
		game.Login();
		game.Click("ButtonEmploy");
		game.Click("Buttonend");
		// The wage of 10 takes gold from 1000 to 1010.
		Assert.Equal(1010, a.user.gold);
		Assert.Equal(1010, GData.user.gold);
		Assert.Equal("1010", game.Text("Textgold"));
		Assert.Equal(0, a.playerlist[0].working);
		Assert.Equal(0, GData.playerlist[0].working);
		Assert.True(game.Shows("Buttonhero"));

		// Again, ended after a watched ad: twice the wage.
		game.Click("Buttonhero");
		game.Click("Buttonqd");
		game.Click("Buttonad");
		// The ad doubles the wage to 20, giving 1030, and the job ends.
		Assert.Equal(1030, a.user.gold);
		Assert.Equal("1030", game.Text("Textgold"));
		Assert.Equal(0, a.employlist[0].working);
	}

	[Fact]
	public void OnlyHeroesWithTheGearLevelAreOffered() => Isolated.Run(OnlyHeroesWithTheGearLevelAreOfferedBody);

	static void OnlyHeroesWithTheGearLevelAreOfferedBody()
	{
		Game game = new Game();
		Account a = game.server.Account;
		a.employlist[0].TID = 2;                     // needs gear level 10; hero 1 has 1
		// Hero 2 wears weapon 105 in slot 2, so its gear level comes from that item alone.
		a.playerlist.Add(new Player { UID = 2, TID = 102, equiplist = { 0, 105, 0, 0, 0, 0, 0, 0, 0 } });
		a.GetEquip(105).Lv = 10;                     // hero 2 has exactly 10
		game.Login();
		game.Click("ButtonEmploy");
		game.Click("Buttonhero");
		// Hero 1 falls short of the need, so the warning text is shown.
		Assert.Equal("<color=#FF5028>装备等级不足</color>", game.Text("Textts"));
		game.Click("Buttonqd");                      // the only one offered: hero 2
		Assert.Equal(2, a.employlist[0].PlayerID);
		// Hero 1 stays free, and hero 2 is working on both sides.
		Assert.Equal(0, a.playerlist[0].working);
		Assert.Equal(1, GData.GetPlayer(2).working);
	}
}
