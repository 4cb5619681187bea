/*
 * These tests cover the hero list, unlocking heroes, skill evolution and new-player task progress
 * against a running test server. Each body runs through Isolated.Run, so GData, the views and the
 * tables start fresh. A body logs in, drives the UI by clicking or by invoking a hero node's
 * button directly, and then compares what the client shows and keeps in GData with what the
 * server's Account keeps. Several tests change only client values, such as GData.user.gold or a
 * hero's sld, to check that the server's answer decides the outcome.
 */
using System.Collections.Generic;
using System.Linq;
using hotfix;
using Xunit;

public class HeroTests
{
	/// <summary>Taps the hero card at index i of the open hero list.</summary>
	static void Pick(Game game, int i)
	{
		((Ctrl_Job)FView.getView("Ctrl_Job")).nodelist[i].Button1.onClick.Invoke();
		// Idle follows the direct Invoke so the selected hero's details are in the view before the
		// caller reads fields such as Textuse.
		game.Idle();
	}

	[Fact]
	public void HeroListShowsOwnedAndLocked() => Isolated.Run(HeroListShowsOwnedAndLockedBody);

	static void HeroListShowsOwnedAndLockedBody()
	{
		Game game = new Game();
		game.Login();
		game.Click("ButtonJob");
		List<Ctrl_JobNode> nodes = ((Ctrl_Job)FView.getView("Ctrl_Job")).nodelist;
		// The starting account owns one hero, yet the list has three nodes: node 0 is owned and
		// shows its equipment level, and node 1 is locked.
		Assert.Equal(new[] { "游侠", "法师", "骑士" }, nodes.ConvertAll(n => n.Texttitle.text));
		Assert.Equal("装备等级：1", nodes[0].Textlv.text);
		Assert.Contains("尚未解锁", nodes[1].Textlv.text);
		// When the list opens, node 0, the owned hero, is selected, so the start button shows and
		// the unlock button does not.
		Assert.Contains("连珠箭", game.Text("Textuse"));
		Assert.True(game.Shows("ButtonStart"));
		Assert.False(game.Shows("Buttonjiesuo"));

		Pick(game, 2);
		Assert.Contains("破空斩", game.Text("Textuse"));
		// For the locked hero at index 2, Textjb shows its unlock price of 2000, which the refusal
		// test finds is more than the starting 1000 gold.
		Assert.Equal("2000", game.Text("Textjb"));
		Assert.False(game.Shows("ButtonInfo"));
		Pick(game, 0);
		game.Click("ButtonInfo");
		Assert.True(game.IsOpen("Ctrl_Equip"));
		// Opening the equipment view for node 0 makes GData.useRole the very object held in
		// playerlist[0], not a copy.
		Assert.Same(GData.playerlist[0], GData.useRole);
	}

	[Fact]
	public void UnlockHeroWithGold() => Isolated.Run(UnlockHeroWithGoldBody);

	static void UnlockHeroWithGoldBody()
	{
		Game game = new Game();
		game.Login();
		game.Click("ButtonJob");
		Pick(game, 1);
		game.Click("Buttonjiesuo");
		// Gold starts at 1000 and this unlock costs 500, so 1000 - 500 = 500 on the server, in
		// GData and on screen.
		Assert.Equal(500, game.server.Account.user.gold);
		Assert.Equal(500, GData.user.gold);
		Assert.Equal("500", game.Text("Textgold"));
		// The unlocked hero is added at index 1 with TID 102, on the client and on the server
		// alike.
		Assert.Equal(102, GData.playerlist[1].TID);
		Assert.Equal(102, game.server.Account.playerlist[1].TID);
		Assert.True(game.Shows("ButtonStart"));
		// A newly unlocked hero starts at equipment level 0, while the first hero shows 1.
		Assert.Equal("装备等级：0", ((Ctrl_Job)FView.getView("Ctrl_Job")).nodelist[1].Textlv.text);
		// Task progress arrives in a later reply, so another Idle runs before the server's task is
		// read.
		game.Idle();
		Assert.Equal(1, game.server.Account.tasks.Find(k => k.ID == 6).done);   // new-player task: unlock a hero
	}

	[Fact]
	public void UnlockHeroRefusedWithTooLittleGold() => Isolated.Run(UnlockHeroRefusedWithTooLittleGoldBody);

	static void UnlockHeroRefusedWithTooLittleGoldBody()
	{
		Game game = new Game();
		game.Login();
		game.Click("ButtonJob");
		Pick(game, 2);
		game.Click("Buttonjiesuo");
		// Hero 2 costs 2000 and the account has 1000, so the client refuses and the server's list
		// still holds one hero.
		Assert.Equal("金币不足", game.Text("Textmsg"));
		Assert.Single(game.server.Account.playerlist);

		// The client believes it has the gold, the server does not.
		GData.user.gold = 5000;
		game.Click("Buttonjiesuo");
		Assert.Single(game.server.Account.playerlist);
		Assert.Single(GData.playerlist);
		// The server keeps its 1000 gold, so the unlock it refuses leaves both hero lists at one
		// entry.
		Assert.Equal(1000, game.server.Account.user.gold);
		Assert.True(game.Shows("Buttonjiesuo"));
	}

	/// <summary>Hero 103 marked as a test hero; bagtype decides whether the list shows it.</summary>
	static List<Ctrl_JobNode> ListWithTestHero(int bagtype)
	{
		Game game = new Game();
		game.Login();
		// bagtype and the table row are both set before the list opens, because the nodes are
		// built when ButtonJob is clicked.
		GameCommon.bagtype = bagtype;
		((Table_Player)TableData.getTableData(TableNames.Table_Player, 103)).IsTestMode = 1;
		game.Click("ButtonJob");
		return ((Ctrl_Job)FView.getView("Ctrl_Job")).nodelist;
	}

	[Fact]
	public void TestHeroesListedOnlyWithBagtype1() => Isolated.Run(TestHeroesListedOnlyWithBagtype1Body);

	static void TestHeroesListedOnlyWithBagtype1Body()
	{
		// With bagtype 1, test hero 103 is listed together with 101 and 102.
		Assert.Equal(3, ListWithTestHero(1).Count);
	}

	[Fact]
	public void TestHeroesHiddenOtherwise() => Isolated.Run(TestHeroesHiddenOtherwiseBody);

	static void TestHeroesHiddenOtherwiseBody()
	{
		// With bagtype 0, test hero 103 is left out and only 101 and 102 remain, in that order.
		Assert.Equal(new List<int> { 101, 102 }, ListWithTestHero(0).ConvertAll(n => n.tid));
	}

	[Fact]
	public void UnlockEvolutionWithGoldAndMastery() => Isolated.Run(UnlockEvolutionWithGoldAndMasteryBody);

	static void UnlockEvolutionWithGoldAndMasteryBody()
	{
		Game game = new Game();
		// The server's sld is set before Login, so the client loads a hero with 60 mastery, shown
		// as level 2 with 10/100.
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
		// The evolution costs 1000, all of the starting gold, so 1000 - 1000 = 0 on both sides.
		Assert.Equal(0, game.server.Account.user.gold);
		Assert.Equal(0, GData.user.gold);
		Assert.Equal("0", game.Text("Textgold"));
		// Evolution id 1011 is recorded on the server's hero, and its slot then shows as open with
		// no button.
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
		// A new hero's mastery is level 1, too low for the first evolution, so the click gives the
		// mastery message.
		Assert.Equal("熟练度等级1", game.Text("TextsldLv"));
		game.Click("EvoNode1/Button1");
		Assert.Equal("熟练度等级不足", game.Text("Textmsg"));
		// Waiting lets the message close, so the next Textmsg read comes from a later click.
		game.Idle(200);   // the message goes

		// The client sees enough of both, the server does not: the slot stays locked.
		GData.playerlist[0].sld = 50;
		game.server.Account.user.gold = 999;
		game.Click("EvoNode1/Button1");
		// The server's gold is still 999 and its evolution list is still empty, so it refused.
		Assert.Equal(999, game.server.Account.user.gold);
		Assert.Empty(game.server.Account.playerlist[0].evolutionlist);
		Assert.True(game.Shows("EvoNode1/Button1"));

		// With client gold at 999, below the 1000 cost, the client now refuses by itself with the
		// gold message.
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
		// The last settled run cleared map 1, as the server asks of the clearing events.
		game.server.Sessions.Values.Single().cleared = 1;
		// Tasks not known yet: the server counts; hero 101 does not fit task 7 ("102|1").
		Logic_NewPlayerReward.changeEvent(7, new List<int> { 101, 1, 30 });
		game.Idle();
		// After the first event, the client holds all seven tasks it fetched.
		Assert.Equal(7, GData.nprlist.Count);
		Assert.Equal(0, GData.nprlist.Find(k => k.ID == 7).progress);

		// One at a time: replies of requests sent together may come back in any order.
		Logic_NewPlayerReward.changeEvent(7, new List<int> { 102, 1, 30 });
		game.Idle();
		// This skill-upgrade event is what completes task 4, checked below.
		Logic_NewPlayerReward.changeEvent(NewPlayerMissionRewardList.EventType.skillupgrade, new List<int> { 2010001 });
		game.Idle();
		// Event 2 with hero 101 and value 3 sets task 2's progress to 3, on the server and in
		// GData.nprlist.
		Logic_NewPlayerReward.changeEvent(2, new List<int> { 101, 3 });
		game.Idle();
		Assert.Equal(1, game.server.Account.tasks.Find(k => k.ID == 7).done);
		Assert.Equal(1, game.server.Account.tasks.Find(k => k.ID == 4).done);
		Assert.Equal(3, game.server.Account.tasks.Find(k => k.ID == 2).progress);
		// Tasks 4 and 7 are done, so they are the ones missing from the undone list.
		Assert.Equal(new List<int> { 1, 2, 3, 5, 6 }, GData.undoneNprlist);
		Assert.Equal(3, GData.nprlist.Find(k => k.ID == 2).progress);
	}
}
