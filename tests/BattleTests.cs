/*
 * Runs the battle scene end to end through a simulated game. Each test builds a Game, logs in
 * against its in-process server, and clicks from home into map 1. It then steps the engine frame
 * by frame and checks the hero, monsters, drops and HUD. Every test body goes through
 * Isolated.Run. Some tests edit table rows after Login, or account data before Login, so the
 * battle reads the changed values. Start, Keep and RunTo open and advance a battle, while Shoot
 * and Spawn call the damage path directly instead of waiting for real fire.
 */
using System.Linq;
using hotfix;
using UnityEngine;
using Xunit;

public class BattleTests
{
	/// <summary>From home: the heroes, the first hero's start, map 1 and its start; the battle is open.</summary>
	static BattleManager Start(Game game)
	{
		game.Click("ButtonJob");
		game.Click("View_Job/ButtonStart");
		game.Click("View_LevelNode/ImageIcon");
		game.Click("View_LevelInfo/ButtonStart");
		// The screen dump is the failure message, so a navigation that lands elsewhere shows what
		// was open.
		Assert.True(game.IsOpen("Ctrl_Battle"), game.Screen);
		return BattleManager.instance;
	}

	/// <summary>Keeps the hero from dying and from levelling up, whose screens are not in this test.</summary>
	static void Keep(BattleManager battle)
	{
		battle.player.immunityTime = 1e6f;
		battle.player.property.ExpMax = 100000;
	}

	static void RunTo(BattleManager battle, float seconds)
	{
		// The frame cap is 70 frames per game second: 0.1 s allows 7 frames and 30.5 s allows
		// 2135. If game time has not reached the mark by then, the assertion fails.
		Assert.True(Engine.RunUntil(() => battle.info.gametime >= seconds, (int)(seconds * 70)));
	}

	[Fact]
	public void StartingAMapSpendsItsEnergy() => Isolated.Run(StartingAMapSpendsItsEnergyBody);

	static void StartingAMapSpendsItsEnergyBody()
	{
		Game game = new Game();
		game.Login();
		BattleManager battle = Start(game);
		// The spend is checked on both the server account and the client's GData copy, so it must
		// reach both.
		Assert.Equal(25, game.server.Account.user.energy);
		Assert.Equal(25, GData.user.energy);
		Assert.NotEqual("", GData.RandomStr);
		Assert.False(game.IsOpen("Ctrl_Level"));
		Assert.False(game.IsOpen("Ctrl_Black"));
		// Hero 101 starts with ADScale 2 and the first skill node at level 1; the gear test
		// compares against these values.
		Assert.Equal(101, battle.player.table.ID);
		Assert.Equal(2, battle.player.property.ADScale);
		Assert.Equal("1级", game.Text("View_skillnodeZ1/TextLv"));
	}

	[Fact]
	public void LockedMapsAndTooLittleEnergyAreRefused() => Isolated.Run(LockedMapsAndTooLittleEnergyAreRefusedBody);

	static void LockedMapsAndTooLittleEnergyAreRefusedBody()
	{
		Game game = new Game();
		// Energy is set on the server before Login so the client starts with the low value.
		game.server.Account.user.energy = 4;
		game.Login();
		game.Click("ButtonJob");
		game.Click("View_Job/ButtonStart");
		Assert.True(game.Shows("View_LevelNode/Imagelock"));
		Assert.Equal("尚未解锁", game.Text("View_LevelNode/Textlock"));
		// The "#2" suffix picks the second node of that name, here the locked second map.
		game.Click("View_LevelNode/ImageIcon#2");
		Assert.Contains("地图还未开启！", game.Screen);
		Assert.False(game.IsOpen("Ctrl_LevelInfo"));
		game.Click("View_LevelNode/ImageIcon");
		// Map 1 shows a cost of 5 against the 4 in hand, so the start that follows is refused and
		// energy stays 4.
		Assert.Equal("5", game.Text("Texttili"));
		game.Click("View_LevelInfo/ButtonStart");
		Assert.Contains("体力不足！", game.Screen);
		Assert.False(game.IsOpen("Ctrl_Battle"));
		Assert.Equal(4, game.server.Account.user.energy);
	}

	[Fact]
	public void TheJoystickSteersTheHero() => Isolated.Run(TheJoystickSteersTheHeroBody);

	static void TheJoystickSteersTheHeroBody()
	{
		Game game = new Game();
		game.Login();
		BattleManager battle = Start(game);
		Keep(battle);
		// The first touch sets the joystick origin, and the next drags 60 px to the right of it.
		Engine.Touch(100, 100);
		Engine.Step(1);
		Engine.Touch(160, 100);
		Engine.Step(60);
		Vector3 at = battle.player.go.transform.position;
		// After 60 frames of steering right the hero must be 70 to 85 units along x with y still
		// at zero.
		Assert.InRange(at.x, 70f, 85f);
		Assert.Equal(0f, at.y, 2);
		// FScene.v3 must follow the hero's x exactly.
		Assert.Equal(at.x, FScene.v3.x);
		Assert.True(game.Shows("ImageHandle"));
		// Dragging 60 below the origin must carry the hero more than 60 units down within 60
		// frames.
		Engine.Touch(100, 40);
		Engine.Step(60);
		Assert.True(battle.player.go.transform.position.y < at.y - 60);
		Engine.Release();
		// Two frames let the release settle before the position is sampled. The hero must then
		// stay still for 30 frames, and the handle must hide.
		Engine.Step(2);
		at = battle.player.go.transform.position;
		Engine.Step(30);
		Assert.Equal(at, battle.player.go.transform.position);
		Assert.False(game.Shows("ImageHandle"));
	}

	[Fact]
	public void MonstersComeAndTheHerosSkillKillsThem() => Isolated.Run(MonstersComeAndTheHerosSkillKillsThemBody);

	static void MonstersComeAndTheHerosSkillKillsThemBody()
	{
		Game game = new Game();
		game.Login();
		BattleManager battle = Start(game);
		// Only ExpMax is raised, not immunity, because this test needs the hero to take contact
		// damage.
		battle.player.property.ExpMax = 100000;
		RunTo(battle, 0.1f);
		BC_Monster first = battle.monsters[0];
		Assert.Equal(3001, first.table.ID);
		// The distance is compared with 160 * 160, so it holds a squared length: the first monster
		// spawns more than 160 units away.
		Assert.True(first.distance > 160 * 160);
		// Contact hits need a monster within AtkSize of the hero: they come at it from the screen edge.
		Assert.True(Engine.RunUntil(() => battle.info.killCount >= 2 && battle.player.property.HP < battle.player.property.HPMax, 1200));
		Assert.True(battle.player.property.HP > 0);
		Assert.Contains("HPText", game.Screen);
		// The HP bar's fill must equal HP / HPMax after the hero has been hit.
		Assert.Equal(battle.player.property.HP / battle.player.property.HPMax, ((Ctrl_Battle)FView.getView("Ctrl_Battle")).Imagebar.fillAmount);
	}

	[Fact]
	public void DeadMonstersDropExpAndGoldForTheHero() => Isolated.Run(DeadMonstersDropExpAndGoldForTheHeroBody);

	static void DeadMonstersDropExpAndGoldForTheHeroBody()
	{
		Game game = new Game();
		game.Login();
		Table_RewardConfig drop = (Table_RewardConfig)TableData.getTableData(TableNames.Table_RewardConfig, 1);
		// Row 1 of the reward table is edited before Start so the battle loads the changed odds.
		drop.P1 = 50;
		drop.P3 = 50;
		BattleManager battle = Start(game);
		Keep(battle);

		// A box off screen to the left, a little up: the pointer sits on the left side of the
		// 500 by 200 inset screen, up by the line's slope times half its width.
		Vector3 at = battle.player.go.transform.position;
		battle.createItem(at.x - 1000, at.y + 100, 102001, null, 0);
		Engine.Step(60);
		GameObject arrow = Engine.Find("ItemArrow");
		Vector3 box = arrow.transform.parent.position - battle.player.go.transform.position;
		Vector3 pointer = arrow.transform.position - battle.player.go.transform.position;
		// The pointer clamps to the inset's left edge, half of its 500 width.
		Assert.Equal(-250f, pointer.x, 0);
		// If the box is still 1000 left and 100 up, the pointer's y is 100 / 1000 * 250 = 25.
		Assert.Equal(box.y / -box.x * 250f, pointer.y, 0);
		// By 25 s kills have given experience and at least 5 gold, and the HUD text matches that
		// gold.
		RunTo(battle, 25);
		Assert.True(battle.player.property.Exp > 0);
		Assert.True(battle.info.demoAddGold >= 5);
		Assert.Equal(battle.info.demoAddGold.ToString(), game.Text("Textys1"));
	}

	[Fact]
	public void FactoriesSpawnInTheirTimeWindows() => Isolated.Run(FactoriesSpawnInTheirTimeWindowsBody);

	static void FactoriesSpawnInTheirTimeWindowsBody()
	{
		Game game = new Game();
		game.Login();
		// The gargoyles come as a column of one slot.
		Table_MonsterFactory column = (Table_MonsterFactory)TableData.getTableData(TableNames.Table_MonsterFactory, 1004);
		column.Model = 108;
		column.Count = 1;
		BattleManager battle = Start(game);
		Keep(battle);
		// Before 10 s only monster 3001 appears, between 1 and 20 of them.
		RunTo(battle, 9.9f);
		Assert.DoesNotContain(battle.monsters, m => m.table.ID != 3001);
		Assert.InRange(battle.monsters.Count, 1, 20);
		// At 19.9 s row 1003 has not yet spawned, but the single-slot column of row 1004 has.
		RunTo(battle, 19.9f);
		Assert.DoesNotContain(battle.monsters, m => m.property.MFID == 1003);
		Assert.Contains(battle.monsters, m => m.property.MFID == 1004);
		RunTo(battle, 20.1f);
		// Just past 20 s row 1003 arrives all at once, 8 monsters.
		Assert.Equal(8, battle.monsters.Count(m => m.property.MFID == 1003));
		Assert.Null(battle.info.boss);
		Assert.False(game.Shows("BossGroup"));
		// No boss exists before this point; by 30.5 s boss 3101 is set and its name is shown.
		RunTo(battle, 30.5f);
		Assert.Equal(3101, battle.info.boss.table.ID);
		Assert.Equal("树妖王", game.Text("TextBossName"));
	}

	/// <summary>A shot of attack 10 and hit 100 at a fresh monster of factory row mf, 100 above the hero.</summary>
	static HitData Shoot(BattleManager battle, BC_Monster m, float crit = 0, int element = 0)
	{
		BC_Bullet b = new BC_Bullet { gid = BGO.getID(), go = battle.player.go };
		// Crit defaults to 0 and CritValue is 150, so a crit turns the 10 damage into 15.
		b.property = new BattleBulletProperty { Atk = 10, AtkScale = 1, Hit = 100, Crit = crit, CritValue = 150, AtkGap = 500, Element = element };
		return m.bulletHit(b);
	}

	static BC_Monster Spawn(BattleManager battle, int mf)
	{
		battle.createMonster((Table_MonsterFactory)TableData.getTableData(TableNames.Table_MonsterFactory, mf), 0, 100, 1, 0);
		// The newly created monster is the last in the list.
		return battle.monsters[battle.monsters.Count - 1];
	}

	[Fact]
	public void HitsCritParryDodgeAndElementsDecideTheDamage() => Isolated.Run(HitsCritParryDodgeAndElementsDecideTheDamageBody);

	static void HitsCritParryDodgeAndElementsDecideTheDamageBody()
	{
		Game game = new Game();
		game.Login();
		BattleManager battle = Start(game);
		BC_Monster boss = Spawn(battle, 1005);
		HitData hd = Shoot(battle, boss);
		Assert.Equal(2, hd.type);
		Assert.Equal(10f, hd.hp);
		// One plain hit of 10 leaves this boss at 590.
		Assert.Equal(590f, boss.property.HP);
		// At Crit 100 every shot crits: 10 * 150 / 100 = 15.
		Assert.Equal(15f, Shoot(battle, boss, 100).hp);
		Assert.Equal(15f, Shoot(battle, boss, 0, Element.Metal).hp);
		boss.property.Parry = 100;
		// With Parry 100 the shot is parried, loses its crit, and deals half: 5.
		hd = Shoot(battle, boss, 100);
		Assert.True(hd.parry && !hd.crit);
		Assert.Equal(5f, hd.hp);
		boss.property.Dodge = 100;
		hd = Shoot(battle, boss);
		Assert.False(hd.hit);
		// A dodged shot deals nothing, so HP is 590 - 15 - 15 - 5 = 555.
		Assert.Equal(555f, boss.property.HP);
		BC_Monster slime = Spawn(battle, 1001);
		int kills = battle.info.killCount;
		Shoot(battle, slime);
		// One shot of 10 leaves the slime alive, and the second kills it and adds one to
		// killCount.
		Assert.Equal(0, slime.invalid);
		Assert.True(Shoot(battle, slime).iskill);
		Assert.Equal(kills + 1, battle.info.killCount);
		// A shot at the dead slime returns type 0.
		Assert.Equal(0, Shoot(battle, slime).type);
	}

	[Fact]
	public void AShotEndsOnItsFirstHitAndFadesInToItsAlpha() => Isolated.Run(AShotEndsOnItsFirstHitAndFadesInToItsAlphaBody);

	static void AShotEndsOnItsFirstHitAndFadesInToItsAlphaBody()
	{
		Game game = new Game();
		game.Login();
		// The arrows fade in over 0.1 s to half alpha (effect 107).
		((Table_Skill1)TableData.getTableData(TableNames.Table_Skill1, 1010001)).Effect = 107;
		((Table_Bullet)TableData.getTableData(TableNames.Table_Bullet, 1001)).BData = "0.1,1,0.1,0.5";
		BattleManager battle = Start(game);
		Keep(battle);
		// Both bosses spawn at the same spot, so a shot reaching one could reach the other.
		BC_Monster a = Spawn(battle, 1005), b = Spawn(battle, 1005);
		float hp = a.property.HP, alpha = 0;
		Assert.True(Engine.RunUntil(() =>
		{
			// Bullet bodies are numbered from "#1" upward, and the brightest alpha seen across all
			// of them is kept.
			for (int i = 1; Engine.Find("bullet1001/body#" + i) != null; i++)
				alpha = Mathf.Max(alpha, Engine.Find("bullet1001/body#" + i).GetComponent<SpriteRenderer>().color.a);
			return a.property.HP < hp || b.property.HP < hp;
		}, 300));
		// Only one of the two bosses lost HP, so the shot stopped at its first hit.
		Assert.True(a.property.HP == hp || b.property.HP == hp);
		Assert.InRange(alpha, 0.4f, 0.6f);
	}

	[Fact]
	public void BuffsSlowBurnFreezeAndWearOff() => Isolated.Run(BuffsSlowBurnFreezeAndWearOffBody);

	static void BuffsSlowBurnFreezeAndWearOffBody()
	{
		Game game = new Game();
		game.Login();
		BattleManager battle = Start(game);
		Keep(battle);
		BC_Monster boss = Spawn(battle, 1005);
		// Dodge 100 makes the hero's real shots miss, so only the buffs change the boss's HP.
		boss.property.Dodge = 100;
		BattleBuff.BulletHitMonster(null, boss, 101, 1200);
		BattleBuff.BulletHitMonster(null, boss, 103, 1200);
		BattleBuff.BulletHitMonster(null, boss, 104, 1200);
		BattleBuff.BulletHitMonster(null, boss, 102, 1200);
		// Together the four buffs halve Speed from 35 to 17.5, set daze and raise Element1 to 225.
		Assert.Equal(17.5f, boss.property.Speed);
		Assert.True(boss.daze);
		Assert.Equal(225f, boss.property.Element1);
		float hp = boss.property.HP;
		Engine.Step(40);
		// The boss loses 5 HP in the first 40 frames and 5 more in the next 40. By then Speed,
		// daze and Element1 are back to 35, false and 150.
		Assert.Equal(hp - 5, boss.property.HP);
		Engine.Step(40);
		Assert.Equal(35f, boss.property.Speed);
		Assert.False(boss.daze);
		Assert.Equal(150f, boss.property.Element1, 3);
		Assert.Equal(hp - 10, boss.property.HP);
	}

	[Fact]
	public void TheHeroFightsWithItsGearAndPowerUps() => Isolated.Run(TheHeroFightsWithItsGearAndPowerUpsBody);

	static void TheHeroFightsWithItsGearAndPowerUpsBody()
	{
		Game game = new Game();
		// The hero wears 104 and 105 in the first two of the nine slots and ring 106 in the
		// eighth.
		game.server.Account.playerlist[0].equiplist = new System.Collections.Generic.List<int> { 104, 105, 0, 0, 0, 0, 0, 106, 0 };
		game.server.Account.equiplist.Find(e => e.UID == 106).FmId1 = 6;
		game.server.Account.equiplist.Find(e => e.UID == 106).FmIValue1 = 1;
		game.server.Account.powerlist[0] = 2;
		game.Login();
		BattleManager battle = Start(game);
		// Against the first test's ADScale 2 and skill level 1, these values come from the gear
		// and power-up set before Login.
		Assert.Equal(195f, battle.player.property.HPMax);
		Assert.Equal(195f, battle.player.property.HP);
		Assert.Equal(25, battle.player.property.ADScale);
		Assert.Equal(7f, battle.player.property.Crit);
		Assert.Equal(2, battle.player.getBPSkill(10100).lv);
		Assert.Equal("2级", game.Text("View_skillnodeZ1/TextLv"));
	}

	[Fact]
	public void TheSecondRunOffersAStartSkillForAnAd() => Isolated.Run(TheSecondRunOffersAStartSkillForAnAdBody);

	static void TheSecondRunOffersAStartSkillForAnAdBody()
	{
		Game game = new Game();
		// One earlier map entry makes this run count as the second, which opens the start-skill
		// offer.
		game.server.Account.user.mapInCount = 1;
		game.Login();
		BattleManager battle = Start(game);
		Assert.True(game.IsOpen("Ctrl_Kaiju"));
		float time = battle.info.gametime;
		Engine.Step(30);
		// While the offer is open, game time does not advance.
		Assert.Equal(time, battle.info.gametime);
		game.Click("View_lvupskill2/ButtonSkill");
		// Picking a skill and confirming the ad closes the offer, resumes time and gives
		// Regeneration 7 with skill node B1 at level 1.
		game.Click("ButtonYes");
		Assert.False(game.IsOpen("Ctrl_Kaiju"));
		Assert.True(battle.info.gametime > time);
		Assert.Equal(7f, battle.player.property.Regeneration);
		Assert.Equal("1级", game.Text("View_skillnodeB1/TextLv"));
	}
}
