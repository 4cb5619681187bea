using System.Collections.Generic;
using hotfix;
using Xunit;

public class HeroTests
{
	[Fact]
	public void UnlockEvolutionWithGoldAndMastery() => Isolated.Run(UnlockEvolutionWithGoldAndMasteryBody);

	static void UnlockEvolutionWithGoldAndMasteryBody()
	{
		Game game = new Game();
		game.server.Account.playerlist[0].sld = 60;   // mastery level 2
		game.Login();
		game.Click("ButtonHero");
		Assert.Equal("游侠", game.Text("Texttitle"));
		Assert.Equal("熟练度等级2", game.Text("TextsldLv"));
		Assert.Equal("10/100", game.Text("Textsldvalue"));
		Assert.Equal("超级技能进化", game.Text("Texttitle1"));
		Assert.Equal("连珠箭", game.Text("heroSkillnode1/TextName"));
		Assert.Equal("1000", game.Text("EvoNode1/Textbtngold"));
		Assert.False(game.Shows("EvoNode2/Button1"));   // the awakening slot is not open (SFKF 0)

		game.Click("EvoNode1/Button1");
		Assert.Equal(0, game.server.Account.user.gold);
		Assert.Equal(0, GData.user.gold);
		Assert.Equal("0", game.Text("Textgold"));
		Assert.Equal(new List<int> { 1011 }, game.server.Account.playerlist[0].evolutionlist);
		Assert.True(game.Shows("EvoNode1/TextIsopen"));
		Assert.False(game.Shows("EvoNode1/Button1"));
	}

	[Fact]
	public void EvolutionRefusedWithoutMasteryOrGold() => Isolated.Run(EvolutionRefusedWithoutMasteryOrGoldBody);

	static void EvolutionRefusedWithoutMasteryOrGoldBody()
	{
		Game game = new Game();
		game.Login();
		game.Click("ButtonHero");
		Assert.Equal("熟练度等级1", game.Text("TextsldLv"));
		game.Click("EvoNode1/Button1");
		Assert.Equal("熟练度等级不足", game.Text("Textmsg"));
		game.Idle(200);   // the message goes

		// The client sees enough of both, the server does not: the slot stays locked.
		GData.playerlist[0].sld = 50;
		game.server.Account.user.gold = 999;
		game.Click("EvoNode1/Button1");
		Assert.Equal(999, game.server.Account.user.gold);
		Assert.Empty(game.server.Account.playerlist[0].evolutionlist);
		Assert.True(game.Shows("EvoNode1/Button1"));

		GData.user.gold = 999;
		game.Click("EvoNode1/Button1");
		Assert.Equal("金币不足", game.Text("Textmsg"));
	}

	[Fact]
	public void NewPlayerTasksProgressByEvent() => Isolated.Run(NewPlayerTasksProgressByEventBody);

	static void NewPlayerTasksProgressByEventBody()
	{
		Game game = new Game();
		game.Login();
		// Tasks not known yet: the server counts; hero 101 does not fit task 7 ("102|1").
		Logic_NewPlayerReward.changeEvent(7, new List<int> { 101, 1, 30 });
		game.Idle();
		Assert.Equal(7, GData.nprlist.Count);
		Assert.Equal(0, GData.nprlist.Find(k => k.ID == 7).progress);

		// One at a time: replies of requests sent together may come back in any order.
		Logic_NewPlayerReward.changeEvent(7, new List<int> { 102, 1, 30 });
		game.Idle();
		Logic_NewPlayerReward.changeEvent(NewPlayerMissionRewardList.EventType.skillupgrade, new List<int> { 2010001 });
		game.Idle();
		Logic_NewPlayerReward.changeEvent(2, new List<int> { 101, 3 });
		game.Idle();
		Assert.Equal(1, game.server.Account.tasks.Find(k => k.ID == 7).done);
		Assert.Equal(1, game.server.Account.tasks.Find(k => k.ID == 4).done);
		Assert.Equal(3, game.server.Account.tasks.Find(k => k.ID == 2).progress);
		Assert.Equal(new List<int> { 1, 2, 3, 5, 6 }, GData.undoneNprlist);
		Assert.Equal(3, GData.nprlist.Find(k => k.ID == 2).progress);
	}
}
