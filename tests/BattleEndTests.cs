/*
 * Checks how a battle ends and what the hero gains from it, through the UI and the BattleManager
 * together. Each [Fact] hands its body to Isolated.Run, and each body builds a Game, logs in and
 * usually reaches map 1 through Start. It then drops items, spawns or kills monsters or steps the
 * engine, and asserts on screen text, on battle state, and on the account in game.server next to
 * the client's GData. SaveBattle writes a save into a fresh data directory, and the restart bodies
 * pass that path to Game so the save is found at login.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameServer;
using hotfix;
using HotBag;
using UnityEngine;
using Xunit;

public class BattleEndTests
{
	/// <summary>From home into map 1 with the first hero; the hero cannot die and levels only where a test says.</summary>
	static BattleManager Start(Game game)
	{
		game.Click("ButtonJob");
		game.Click("View_Job/ButtonStart");
		game.Click("View_LevelNode/ImageIcon");
		game.Click("View_LevelInfo/ButtonStart");
		BattleManager battle = BattleManager.instance;
		// A huge immunity time keeps the hero alive, and the death body sets it back to 0. ExpMax
		// 100000 stops ordinary pickups from levelling; bodies that want a level-up lower it to 5.
		battle.player.immunityTime = 1e6f;
		battle.player.property.ExpMax = 100000;
		return battle;
	}

	/// <summary>Item row id dropped at the hero's feet; waits until view opens.</summary>
	static void Drop(Game game, BattleManager battle, int id, string view, SData_Equip equip = null)
	{
		Vector3 at = battle.player.go.transform.position;
		battle.createItem(at.x, at.y, id, equip, 0);
		// Names beginning with Ctrl are whole views checked with IsOpen, and any other name is a
		// node checked with Shows. game.Screen is the failure message, so a timeout shows what was
		// on screen.
		Assert.True(Engine.RunUntil(() => view.StartsWith("Ctrl") ? game.IsOpen(view) : game.Shows(view), 120), game.Screen);
	}

	/// <summary>A monster of factory row mf just above the hero.</summary>
	static BC_Monster Spawn(BattleManager battle, int mf)
	{
		battle.createMonster((Table_MonsterFactory)TableData.getTableData(TableNames.Table_MonsterFactory, mf), 0, 10, 1, 0);
		return battle.monsters[battle.monsters.Count - 1];
	}

	/// <summary>A monster of factory row mf just above the hero, killed by a hit.</summary>
	static void Kill(Game game, BattleManager battle, int mf)
	{
		BC_Bullet b = new BC_Bullet { gid = BGO.getID(), go = battle.player.go };
		// The bullet belongs to the hero's object and carries an attack of 100000, so the single
		// bulletHit is meant to kill the new monster.
		b.property = new BattleBulletProperty { Atk = 100000, AtkScale = 1, Hit = 100, AtkGap = 500 };
		Spawn(battle, mf).bulletHit(b);
		game.Idle();
	}

	static int Levels(BattleManager battle)
	{
		// Sums the level of every skill the hero holds, so a box's effect shows as the difference
		// before and after opening it.
		return battle.player.skilllist.Sum(s => s.lv);
	}

	[Fact]
	public void LevelUpOffersSkillsAndThePickedOneFires() => Isolated.Run(LevelUpOffersSkillsAndThePickedOneFiresBody);

	static void LevelUpOffersSkillsAndThePickedOneFiresBody()
	{
		Game game = new Game();
		game.Login();
		BattleManager battle = Start(game);
		// Only the active skills 10400 and 10500 stay on offer, with no passives, so the card
		// picked below must be one of those two.
		battle.info.zdcodetypelist.RemoveAll(t => t != 10400 && t != 10500);
		battle.info.bdcodetypelist.Clear();
		// With ExpMax 5, picking up item 1003 levels the hero to 2 and opens Ctrl_Lvup.
		battle.player.property.ExpMax = 5;
		Drop(game, battle, 1003, "Ctrl_Lvup");
		Assert.Equal(2, battle.player.property.Lv);
		Assert.Equal("请选择技能,本关优势属性：火", game.Text("View_Lvup/Texttitle"));
		Assert.True(game.Shows("View_lvupskill2"));
		Assert.False(game.Shows("View_lvupskill3"));
		float time = battle.info.gametime;
		// The open panel pauses the battle: 20 steps later gametime has not moved.
		Engine.Step(20);
		Assert.Equal(time, battle.info.gametime);
		battle.player.property.ExpMax = 100000;
		game.Click("View_lvupskill1/ButtonSkill");
		Assert.False(game.IsOpen("Ctrl_Lvup"));
		BattlePlayerSkill picked = battle.player.skilllist[1];
		Assert.Contains(picked.codetype, new[] { 10400, 10500 });
		Assert.Equal("1级", game.Text("View_skillnodeZ2/TextLv"));
		// Waiting for hurt above 0 shows that the picked skill actually fires in the battle.
		Assert.True(Engine.RunUntil(() => picked.hurt > 0, 900));
	}

	[Fact]
	public void RerollsAreCountedOnChannel1AndEveryTenthLevelAddsOne() => Isolated.Run(RerollsAreCountedOnChannel1AndEveryTenthLevelAddsOneBody);

	static void RerollsAreCountedOnChannel1AndEveryTenthLevelAddsOneBody()
	{
		Game game = new Game();
		game.Login();
		GameCommon.channel = 1;
		BattleManager battle = Start(game);
		// From level 9 the pickup reaches level 10, which adds one reroll, so the count reads 4.
		battle.player.property.Lv = 9;
		battle.player.property.ExpMax = 5;
		Drop(game, battle, 1003, "Ctrl_Lvup");
		Assert.Equal("剩余次数：4", game.Text("Textcount"));
		for (int i = 0; i < 4; i++) game.Click("Buttonhuan");
		Assert.Equal("剩余次数：0", game.Text("Textcount"));
		// A fifth reroll with none left shows 次数不足 and leaves the third card in place.
		game.Click("Buttonhuan");
		Assert.Contains("次数不足", game.Screen);
		Assert.True(game.Shows("View_lvupskill3"));
	}

	[Fact]
	public void AGoldBoxLevelsUpSkillsAndASuperOpenGivesFive() => Isolated.Run(AGoldBoxLevelsUpSkillsAndASuperOpenGivesFiveBody);

	static void AGoldBoxLevelsUpSkillsAndASuperOpenGivesFiveBody()
	{
		Game game = new Game();
		game.Login();
		BattleManager battle = Start(game);
		foreach (int id in new[] { 2010001, 2020001, 2030001, 2040001 })
			battle.player.AddSkill(new SkillPR { type = 2, id = id, codetype = id / 100 });
		Drop(game, battle, 102001, "Ctrl_GoldBox");
		Assert.False(game.Shows("Buttoncjopen"));
		Assert.False(game.Shows("View_GoldBox/Buttonyes"));
		int levels = Levels(battle);
		game.Click("Buttonopen");
		// Counts the cards shown among the five slots; an ordinary open shows 1 or 3.
		int shown = Enumerable.Range(1, 5).Count(i => game.Shows("View_goldnode" + i));
		Assert.Contains(shown, new[] { 1, 3 });
		game.Click("Buttonyes");
		// Each card shown adds one level once confirmed, and timeScale is above 0 again
		// afterwards.
		Assert.Equal(levels + shown, Levels(battle));
		Assert.NotEqual(0f, Time.timeScale);

		Drop(game, battle, 102001, "Ctrl_GoldBox");
		Assert.False(game.Shows("View_GoldBox/Buttonyes") || game.Shows("View_goldnode1"));   // the last box's cards are gone
		game.Click("Buttoncjopen");
		Assert.True(game.Shows("View_goldnode5"));
		game.Click("Buttonyes");
		// The super open adds five more levels on top of the first box's, and boxa ends at 0.
		Assert.Equal(levels + shown + 5, Levels(battle));
		Assert.Equal(0, battle.info.boxa);
	}

	[Fact]
	public void AMagicBoxOffersPassives() => Isolated.Run(AMagicBoxOffersPassivesBody);

	static void AMagicBoxOffersPassivesBody()
	{
		Game game = new Game();
		game.Login();
		BattleManager battle = Start(game);
		Drop(game, battle, 102002, "Ctrl_MagicBox");
		// All three magic-box cards are labelled 被动. The picked one is added as type 2, the type
		// this class gives passives, and node B1 shows it at level 1.
		for (int i = 1; i <= 3; i++) Assert.Equal("被动", game.Text("View_MagicBox/View_lvupskill" + i + "/TextT1"));
		game.Click("View_MagicBox/View_lvupskill2/ButtonSkill");
		Assert.Equal(2, battle.player.skilllist[1].type);
		Assert.Equal("1级", game.Text("View_skillnodeB1/TextLv"));
		Assert.NotEqual(0f, Time.timeScale);
	}

	[Fact]
	public void ASuperSkillEvolvesWhenItsRecipeIsMet() => Isolated.Run(ASuperSkillEvolvesWhenItsRecipeIsMetBody);

	static void ASuperSkillEvolvesWhenItsRecipeIsMetBody()
	{
		Game game = new Game();
		// The evolution 1011 is added to the server account before Login so the client receives
		// it.
		game.server.Account.playerlist[0].evolutionlist.Add(1011);
		game.Login();
		BattleManager battle = Start(game);
		foreach (int id in new[] { 2030001, 2050001 })
			battle.player.AddSkill(new SkillPR { type = 2, id = id, codetype = id / 100 });
		// Skill ids end in the level (1010003 is level 3 in SaveBattle), so 1010004 is 10100 at
		// level 4. Together with passives 20300 and 20500 this meets the evolution recipe.
		battle.player.AddSkill(new SkillPR { type = 1, id = 1010004, codetype = 10100 });
		// Only 10100 stays on offer, so the one pick takes it to level 5 and Ctrl_SuperSkill
		// opens.
		battle.info.zdcodetypelist.RemoveAll(t => t != 10100);
		battle.info.bdcodetypelist.Clear();
		battle.player.property.ExpMax = 5;
		Drop(game, battle, 1003, "Ctrl_Lvup");
		game.Click("View_lvupskill1/ButtonSkill");
		Assert.True(game.IsOpen("Ctrl_SuperSkill"));
		game.Click("View_SuperSkill/Button1");
		Assert.False(game.IsOpen("Ctrl_SuperSkill"));
		// The evolved skill 11100 replaces 10100 at level 5, joins the offered list and turns
		// power on.
		Assert.Equal(5, battle.player.getBPSkill(11100).lv);
		Assert.Null(battle.player.getBPSkill(10100));
		Assert.Contains(11100, battle.info.zdcodetypelist);
		Assert.True(battle.player.power);
		Assert.NotEqual(0f, Time.timeScale);
	}

	[Fact]
	public void TheBossDropsItsLootAndTheBattleIsSaved() => Isolated.Run(TheBossDropsItsLootAndTheBattleIsSavedBody);

	static void TheBossDropsItsLootAndTheBattleIsSavedBody()
	{
		Game game = new Game();
		game.Login();
		((Table_RewardConfig)TableData.getTableData(TableNames.Table_RewardConfig, 3)).P1 = 0;
		BattleManager battle = Start(game);
		// Killing the boss of factory row 1005 drops exactly one item and 25 gold, and that
		// equipment is already on the server account.
		Kill(game, battle, 1005);
		SData_Equip equip = Assert.Single(battle.info.addEquipList);
		Assert.Equal(25, battle.info.addGold);
		Assert.Contains(game.server.Account.equiplist, e => e.UID == equip.UID);
		// Reading the save back shows the kill was written at once, with the boss row, the item's
		// UID and the run's RandomStr.
		Logic_IO.read();
		Assert.Equal(1005, Logic_IO.olddata.mfid);
		Assert.Equal(1, Logic_IO.olddata.killBoss);
		Assert.Equal(new List<int> { equip.UID }, Logic_IO.olddata.addEquip);
		Assert.Equal(GData.RandomStr, Logic_IO.olddata.RandomStr);
		Assert.True(Engine.RunUntil(() => game.Shows("ButtonGetEquip"), 120));
		// While ButtonGetEquip waits for a click, the game is frozen at timeScale 0.
		Assert.Equal(0f, Time.timeScale);
		game.Click("ButtonGetEquip");
		Assert.Equal(equip, Assert.Single(battle.info.demoAddEquipList));
		// After the click the item moves to the shown list, and demoAddGold climbs to 25 over
		// later frames.
		Assert.True(Engine.RunUntil(() => battle.info.demoAddGold >= 25, 1000));
	}

	[Fact]
	public void ARegenBuffEnds() => Isolated.Run(ARegenBuffEndsBody);

	static void ARegenBuffEndsBody()
	{
		Game game = new Game();
		game.Login();
		BattleManager battle = Start(game);
		BattleBuff.playerGetItem(battle.player, 202, 500);
		// The buff component is present 20 steps after the pickup and gone 40 steps later.
		Engine.Step(20);
		Assert.NotNull(battle.player.bgo.getCom<BC_Buff202>());
		Engine.Step(40);
		Assert.Null(battle.player.bgo.getCom<BC_Buff202>());
	}

	[Fact]
	public void PauseShowsStatsAndLootThenResumes() => Isolated.Run(PauseShowsStatsAndLootThenResumesBody);

	static void PauseShowsStatsAndLootThenResumesBody()
	{
		Game game = new Game();
		game.Login();
		BattleManager battle = Start(game);
		// Item 101002 carrying equipment 101 is picked up and claimed before pausing, so the pause
		// view has loot to list.
		Drop(game, battle, 101002, "ButtonGetEquip", GData.GetEquip(101));
		game.Click("ButtonGetEquip");
		game.Click("Buttonyszt");
		Assert.True(game.IsOpen("Ctrl_Pause"));
		Assert.Equal("游侠", game.Text("View_Pause/Texttitle"));
		List<Ctrl_PropertyNode> stats = ((Ctrl_Pause)FView.getView("Ctrl_Pause")).pnlist;
		Assert.Equal("100/100", stats[0].Textvalue.text);
		Assert.Equal("80", stats[3].Textvalue.text);
		Assert.Equal(Color.white, stats[3].Textvalue.color);
		Assert.Equal("2%", stats[4].Textvalue.text);
		Assert.NotEqual(Color.white, stats[4].Textvalue.color);
		Assert.Equal(battle.info.demoAddGold.ToString(), game.Text("View_Pause/Textgold"));
		Assert.False(game.Shows("View_Pause/View_EquipTip"));
		game.Click("View_Pause/equip101/Button1");
		Assert.Contains("皮帽", game.Text("View_Pause/View_EquipTip/Textname"));
		float time = battle.info.gametime;
		game.Click("View_Pause/Buttonhuo");
		Assert.False(game.IsOpen("Ctrl_Pause"));
		Assert.True(battle.info.gametime > time);
	}

	[Fact]
	public void DeathOffersOneReviveThatRestoresHP() => Isolated.Run(DeathOffersOneReviveThatRestoresHPBody);

	static void DeathOffersOneReviveThatRestoresHPBody()
	{
		Game game = new Game();
		game.Login();
		GameCommon.channel = 1;
		BattleManager battle = Start(game);
		battle.player.immunityTime = 0;
		// With no immunity and 1 HP, the monster of row 1001 kills the hero.
		battle.player.property.HP = 1;
		Spawn(battle, 1001);
		Assert.True(Engine.RunUntil(() => game.IsOpen("Ctrl_Lose"), 600));
		Assert.Contains(battle.info.killMonster.Name, game.Text("Textdead"));
		// The revive refills HP to HPMax and unfreezes time.
		game.Click("View_Lose/Buttonhuo");
		Assert.Equal(battle.player.property.HPMax, battle.player.property.HP);
		Assert.NotEqual(0f, Time.timeScale);
		// After 400 more steps a second death goes straight to Ctrl_Win, since the single revive
		// is used up.
		Engine.Step(400);
		battle.player.property.HP = 1;
		Spawn(battle, 1001);
		Assert.True(Engine.RunUntil(() => game.IsOpen("Ctrl_Win"), 600));
		Assert.False(game.IsOpen("Ctrl_Lose"));
	}

	/// <summary>Waits for Ctrl_Win's tally and leaves; 1103 settles and the mastery screen opens over home.</summary>
	static void Leave(Game game)
	{
		Assert.True(Engine.RunUntil(() => game.Shows("View_Win/Buttonexit"), 600));
		game.Click("View_Win/Buttonexit");
		Assert.True(game.IsOpen("Ctrl_HeroLvUp"), game.Screen);
		Assert.False(game.IsOpen("Ctrl_Battle"));
		Assert.True(game.IsOpen("Ctrl_Home"));
		// olddata is null once the run is settled, so the battle save was cleared.
		Assert.Null(Logic_IO.olddata);
	}

	[Fact]
	public void WinningSettlesAndShowsWhatOpened() => Isolated.Run(WinningSettlesAndShowsWhatOpenedBody);

	static void WinningSettlesAndShowsWhatOpenedBody()
	{
		Game game = new Game();
		game.Login();
		((Table_RewardConfig)TableData.getTableData(TableNames.Table_RewardConfig, 3)).P1 = 0;
		BattleManager battle = Start(game);
		Kill(game, battle, 1005);
		Assert.True(Engine.RunUntil(() => game.Shows("ButtonGetEquip"), 120));
		game.Click("ButtonGetEquip");
		// A monster still dying when the last one falls dies once.
		Kill(game, battle, 1001);
		// alive counts the monsters not yet invalid after 1001 was hit. Killing 1006 ends the
		// battle and counts each of them once, plus 1006 itself, so with 10 kills and 3 alive the
		// tally becomes 14.
		int kills = battle.info.killCount, alive = battle.monsters.Count(m => m.invalid == 0);
		Kill(game, battle, 1006);
		Assert.Equal(kills + alive + 1, battle.info.killCount);
		Assert.True(battle.info.win);
		Assert.True(Engine.RunUntil(() => game.IsOpen("Ctrl_Win"), 1200));
		// The win view shows the kill count, the boss's 25 gold and +50 mastery.
		Assert.Equal(battle.info.killCount.ToString(), game.Text("Textv2"));
		Assert.Equal("25", game.Text("View_Win/Textgold"));
		Assert.Equal("+50", game.Text("Textsld"));
		Leave(game);
		Assert.Equal(new[] { 1, 1 }, new[] { 3, 5 }.Select(id => game.server.Account.tasks.Find(k => k.ID == id).done));   // tasks: clear 幽暗森林, clear any map
		// The run's gold and 50 mastery reach both the server account and the client's GData, and
		// newSLDlist records hero 1 with its gain of 50.
		Assert.Equal(1025, game.server.Account.user.gold);
		Assert.Equal(50, game.server.Account.playerlist[0].sld);
		Assert.Equal(1025, GData.user.gold);
		Assert.Equal(50, GData.GetPlayer(1).sld);
		Assert.Equal(new List<int> { 1, 50 }, GData.newSLDlist);
		// Map 2 is now open and marked new, and map 1 has one clear.
		Assert.True(GData.maplist.Find(m => m.TID == 2).isNew);
		Assert.Equal(1, GData.maplist.Find(m => m.TID == 1).count);
		Assert.True(Logic_HongDian.newEmploy);
		// Confirming the mastery screen leads to Ctrl_EmployGet, then to Ctrl_LevelGet, and then
		// back home.
		game.Click("View_HeroLvUp/Buttonqd");
		Assert.True(game.IsOpen("Ctrl_EmployGet"));
		Assert.True(game.Shows("IconGroup/employ2"));
		game.Click("View_EmployGet/Buttonqd");
		Assert.True(game.IsOpen("Ctrl_LevelGet"));
		game.Click("View_LevelGet/Buttonqd");
		Assert.False(game.IsOpen("Ctrl_LevelGet"));
		Assert.True(game.Shows("ButtonJob"));
	}

	[Fact]
	public void QuittingSettlesTheRunWithoutOpeningMaps() => Isolated.Run(QuittingSettlesTheRunWithoutOpeningMapsBody);

	static void QuittingSettlesTheRunWithoutOpeningMapsBody()
	{
		Game game = new Game();
		// A mastery gain equal to the hero's uid is still read as the gain.
		game.server.Tables.Get(Tables.Map, 1).cells["JCSLD"] = "1";
		game.Login();
		Start(game);
		game.Click("Buttonyszt");
		game.Click("View_Pause/Buttonexit");
		// Buttonts2 confirms leaving, and even a quit run ends on Ctrl_Win.
		game.Click("Buttonts2");
		Assert.True(game.IsOpen("Ctrl_Win"));
		Leave(game);
		Assert.Equal(new[] { 0, 0 }, new[] { 3, 5 }.Select(id => game.server.Account.tasks.Find(k => k.ID == id).done));
		Assert.Equal(1, game.server.Account.playerlist[0].sld);
		Assert.True(game.Shows("herolvupNode1"));
		Assert.Equal(28, game.server.Account.user.energy);
		Assert.Equal(28, GData.user.energy);
		Assert.Single(GData.maplist);
		game.Click("View_HeroLvUp/Buttonqd");
		Assert.False(game.IsOpen("Ctrl_EmployGet"));
		Assert.False(game.IsOpen("Ctrl_LevelGet"));
	}

	/// <summary>A battle saved after the boss of map 1 fell at 31 s: hero level 3, 连珠箭 3 and 强壮 2, the boss's item and gold.</summary>
	static string SaveBattle()
	{
		// A fresh directory per call keeps one body's save from reaching another.
		HotBagConfig.DataPath = Path.Combine(Path.GetTempPath(), "game-" + System.Guid.NewGuid().ToString("N")) + "/";
		// skills holds pairs of type then id: type 1 with id 1010003, and type 2 with id 2010002.
		Logic_IO.write(new BattleSave
		{
			version = Common.savedataversion, userid = 10001, mapid = 201, playerid = 1, RandomStr = "5eed", mfid = 1005,
			gametime = 31, killCount = 20, killBoss = 1, addGold = 25, demoAddGold = 40, addEquip = { 101 },
			lv = 3, exp = 2, skills = { 1, 1010003, 2, 2010002 }
		});
		return HotBagConfig.DataPath;
	}

	[Fact]
	public void ASavedBattleIsOfferedAfterARestartAndResumes() => Isolated.Run(ASavedBattleIsOfferedAfterARestartAndResumesBody);

	static void ASavedBattleIsOfferedAfterARestartAndResumesBody()
	{
		// The Game is built on the directory holding the save, so login finds it and offers
		// Ctrl_SaveDataTip.
		Game game = new Game(dataPath: SaveBattle());
		// The server still has the run that the save belongs to.
		game.server.Sessions["before"] = new Session { sid = "before", RandomStr = "5eed", mapid = 201, playerid = 1, kills = 1, gold = 25, inRun = true };
		game.Login();
		Assert.True(game.IsOpen("Ctrl_SaveDataTip"));
		Assert.Contains("幽暗森林", game.Text("Textinfo"));
		game.Click("View_SaveDataTip/Button1");
		Assert.True(game.IsOpen("Ctrl_Battle"));
		Assert.False(game.IsOpen("Ctrl_Home"));
		BattleManager battle = BattleManager.instance;
		BattlePlayerProperty p = battle.player.property;
		// Level 3 and 2 exp are restored, and ExpMax is 15 at level 3 even though the save holds
		// only lv and exp.
		Assert.Equal((3, 2f, 15), (p.Lv, p.Exp, p.ExpMax));
		Assert.Equal(3, battle.player.getBPSkill(10100).lv);
		Assert.Equal(140f, p.HPMax);
		Assert.Equal((1, 25, 40), (battle.info.killBoss, battle.info.addGold, battle.info.demoAddGold));
		Assert.Equal(101, Assert.Single(battle.info.addEquipList).UID);
		Assert.Equal(30, game.server.Account.user.energy);
		// Start is not used on a resumed battle, so its guards against death and levelling are
		// applied here.
		battle.player.immunityTime = 1e6f;
		battle.player.property.ExpMax = 100000;
		Assert.True(Engine.RunUntil(() => battle.info.gametime > 33, 300));
		// Past 33 s the boss, which fell at 31 s in the save, has not come back.
		Assert.Null(battle.info.boss);
		game.Click("Buttonyszt");
		game.Click("View_Pause/Buttonexit");
		game.Click("Buttonts2");
		Leave(game);
		// Settling the resumed run gives the same 50 mastery and 1025 gold as a run won in one go.
		Assert.Equal(50, game.server.Account.playerlist[0].sld);
		Assert.Equal(1025, GData.user.gold);
	}

	[Fact]
	public void AResumedBattleKeepsAnEvolvedSkillInPlaceOfItsMainSkill() => Isolated.Run(AResumedBattleKeepsAnEvolvedSkillInPlaceOfItsMainSkillBody);

	static void AResumedBattleKeepsAnEvolvedSkillInPlaceOfItsMainSkillBody()
	{
		string path = SaveBattle();
		// The saved pair now names type 1 with id 1110005, the evolved skill 11100 at level 5, and
		// the save is rewritten before the Game starts.
		Logic_IO.olddata.skills = new List<int> { 1, 1110005 };
		Logic_IO.write(Logic_IO.olddata);
		Game game = new Game(dataPath: path);
		game.server.Account.playerlist[0].evolutionlist.Add(1011);
		game.Login();
		game.Click("View_SaveDataTip/Button1");
		BattleManager battle = BattleManager.instance;
		Assert.Equal(5, battle.player.getBPSkill(11100).lv);
		Assert.Null(battle.player.getBPSkill(10100));
		Assert.Empty(battle.info.superskill);
	}

	[Fact]
	public void ASavedBattleCanBeDropped() => Isolated.Run(ASavedBattleCanBeDroppedBody);

	static void ASavedBattleCanBeDroppedBody()
	{
		Game game = new Game(dataPath: SaveBattle());
		game.Login();
		// Button2 declines the save, and reading again finds none.
		game.Click("View_SaveDataTip/Button2");
		Assert.False(game.IsOpen("Ctrl_SaveDataTip"));
		Assert.True(game.IsOpen("Ctrl_Home"));
		Logic_IO.read();
		Assert.Null(Logic_IO.olddata);
	}

	[Fact]
	public void SkillChoicesFollowLevelsCapsAndBoxes() => Isolated.Run(SkillChoicesFollowLevelsCapsAndBoxesBody);

	static void SkillChoicesFollowLevelsCapsAndBoxesBody()
	{
		Game game = new Game();
		game.Login();
		BC_Player p = Start(game).player;
		List<int> zd = new List<int> { 10100, 10400 }, bd = new List<int> { 20100 };
		// The owned skill at its next level, new ones at level 1, each once.
		Assert.Equal(new[] { 1010002, 1040001, 2010001 }, Formula.extractSkillLvUp(p, zd, bd, 7, 7).Select(s => s.id).OrderBy(i => i));
		// No new skill once the kind's slots are full.
		Assert.Equal(1010002, Assert.Single(Formula.extractSkillLvUp(p, zd, bd, 1, 0)).id);
		// A skill at MaxLv is not offered; with nothing left, the drumstick.
		p.AddSkill(new SkillPR { type = 1, id = 1010005, codetype = 10100 });
		SkillPR none = Assert.Single(Formula.extractSkillLvUp(p, zd, bd, 1, 0));
		Assert.Equal((3, 104001), (none.type, none.id));
		// Magic boxes: passives whose rows have BoxGet.
		((Table_Skill2)TableData.getTableData(TableNames.Table_Skill2, 2020001)).BoxGet = 0;
		Assert.Equal(2010001, Assert.Single(Formula.extractSkillMagicBox(p, new List<int> { 20100, 20200 }, 7, 7)).id);
		// Gold boxes: levels of owned skills up to MaxLv, then drumsticks; 5 on a super open, 3 or 5 with boxa 100.
		p.AddSkill(new SkillPR { type = 2, id = 2010003, codetype = 20100 });
		Assert.Equal(new[] { 2010004, 2010005, 104001, 104001, 104001 }, Formula.extractSkillGoldBox(p, 0, true).Select(s => s.id));
		Assert.Contains(Formula.extractSkillGoldBox(p, 100, false).Count, new[] { 3, 5 });
	}
	[Fact]
	public void APopUpDuringTheBossSlowMotionKeepsTheBattleStill() => Isolated.Run(APopUpDuringTheBossSlowMotionKeepsTheBattleStillBody);

	static void APopUpDuringTheBossSlowMotionKeepsTheBattleStillBody()
	{
		Game game = new Game();
		game.Login();
		BattleManager battle = Start(game);
		// BossDead starts the boss slow motion, and playerLvUp opens a level-up panel during it.
		// 120 steps later the panel is still up and gametime has not moved.
		battle.ctrlbattle.BossDead();
		battle.ctrlbattle.playerLvUp();
		float time = battle.info.gametime;
		Engine.Step(120);
		Assert.True(game.IsOpen("Ctrl_Lvup"));
		Assert.Equal(time, battle.info.gametime);
	}
}
