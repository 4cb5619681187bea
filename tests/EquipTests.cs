/*
 * Tests the equipment screens against the seed account described on the class: wearing and taking
 * off gear, slot red dots, selling single items and whole qualities, locking, and the stat help.
 * Some tests start a Server first, edit its Account and pass it to Game, so the client loads the
 * edited data at Login. Results are checked on the server Account, on the client's GData copy and
 * on visible UI text.
 */
using GameServer;
using hotfix;
using UnityEngine;
using Xunit;

/// <summary>
/// Equipment: the seed account's hero (uid 1, Ranger) wears weapon 102 in slot 2; the bag holds
/// helmets 101 (Lv1, quality 1) and 104 (Lv5, quality 3), armour 103 (quality 1), weapon 105
/// (quality 4, locked) and ring 106 (quality 2).
/// </summary>
public class EquipTests
{
	/// <summary>Home, hero list (the owned Ranger is picked first), then his gear.</summary>
	static void OpenEquip(Game game)
	{
		game.Click("ButtonJob");
		game.Click("ButtonInfo");
		Assert.True(game.IsOpen("Ctrl_Equip"));
	}

	static Player Hero(Game game)
	{
		return game.server.Account.GetPlayer(1);
	}

	[Fact]
	public void WearAndTakeOffAHelmet() => Isolated.Run(WearAndTakeOffAHelmetBody);

	static void WearAndTakeOffAHelmetBody()
	{
		Game game = new Game();
		game.Login();
		OpenEquip(game);
		Assert.Equal("1级", game.Text("Equip2/TextLv"));
		// Slot 1 lists only helmets 101 and 104, not armour 103.
		game.Click("Equip1/Button1");
		Assert.True(game.IsOpen("Ctrl_EquipContrast"));
		Assert.True(game.Shows("View_EquipBag/equip101"));
		Assert.True(game.Shows("View_EquipBag/equip104"));
		Assert.False(game.Shows("View_EquipBag/equip103"));

		game.Click("equip104/Button1");
		Assert.Equal("装备", game.Text("View_EquipTip2/Textbtn1"));
		game.Click("View_EquipTip2/Button1");
		Assert.Equal(104, Hero(game).equiplist[0]);
		Assert.Equal(104, GData.playerlist[0].equiplist[0]);
		Assert.Equal("卸下", game.Text("View_EquipTip1/Textbtn1"));
		// A worn item leaves the bag, and taking it off brings it back.
		Assert.False(game.Shows("View_EquipBag/equip104"));

		game.Click("View_EquipTip1/Button1");
		Assert.Equal(0, Hero(game).equiplist[0]);
		Assert.Equal(0, GData.playerlist[0].equiplist[0]);
		Assert.False(game.Shows("View_EquipTip1"));
		Assert.True(game.Shows("View_EquipBag/equip104"));

		game.Click("View_EquipContrast/Buttonclose");
		Assert.False(game.IsOpen("Ctrl_EquipContrast"));
		// With slot 1 empty, its level text is blank.
		Assert.Equal("", game.Text("Equip1/TextLv"));

		// Opened from the hero list, it goes back there.
		game.Click("View_Equip/Buttonclose");
		Assert.True(game.IsOpen("Ctrl_Job"));

		// Closed before the server answers: the item sent is the one worn.
		game.Click("ButtonInfo");
		game.Click("Equip1/Button1");
		game.Click("equip104/Button1");
		// Engine.Click sends both clicks before the server replies, and game.Idle then lets the
		// reply arrive.
		Assert.True(Engine.Click("View_EquipTip2/Button1"));
		Assert.True(Engine.Click("View_EquipContrast/Buttonclose"));
		game.Idle();
		Assert.Equal(104, GData.playerlist[0].equiplist[0]);
	}

	[Fact]
	public void SlotRedDotClearsOnceItsItemsAreSeen() => Isolated.Run(SlotRedDotClearsOnceItsItemsAreSeenBody);

	static void SlotRedDotClearsOnceItsItemsAreSeenBody()
	{
		Game game = new Game();
		game.Login();
		OpenEquip(game);
		Assert.True(game.Shows("Equip1/View_HongDian"));
		Assert.True(game.Shows("Equip3/View_HongDian"));
		game.Click("Equip1/Button1");
		game.Click("View_EquipContrast/Buttonclose");
		// Seeing slot 1's items clears only that dot; slot 3 and the hero's job entry keep theirs.
		Assert.False(game.Shows("Equip1/View_HongDian"));
		Assert.True(game.Shows("Equip3/View_HongDian"));
		Assert.True(game.Shows("Job101/View_HongDian"));
	}

	[Fact]
	public void TakingOffBelowTheJobsNeedEndsTheJob() => Isolated.Run(TakingOffBelowTheJobsNeedEndsTheJobBody);

	static void TakingOffBelowTheJobsNeedEndsTheJobBody()
	{
		Server server = new Server();
		server.Start();
		// Gear level 1 + 5 + 5 = 11 at job 2, which needs 10 and pays 30.
		server.Account.playerlist[0].equiplist = new() { 104, 102, 0, 0, 0, 0, 0, 0, 0 };
		server.Account.equiplist.Find(e => e.UID == 102).Lv = 5;
		server.Account.playerlist[0].working = 1;
		server.Account.employlist[0] = new Employ { UID = 301, TID = 2, working = 1, PlayerID = 1 };
		Game game = new Game(server: server);
		game.Login();
		OpenEquip(game);
		game.Click("Equip1/Button1");
		// Taking off helmet 104 lowers the gear level below 10, so the job ends and pays its wage:
		// 1000 + 30 = 1030.
		game.Click("View_EquipTip1/Button1");
		game.Idle();
		Assert.Equal(0, server.Account.employlist[0].working);
		Assert.Equal(1030, server.Account.user.gold);
		Assert.Equal(0, GData.playerlist[0].working);
		Assert.Contains("已停止打工", game.Screen);
	}

	[Fact]
	public void SellAnItemFromTheBag() => Isolated.Run(SellAnItemFromTheBagBody);

	static void SellAnItemFromTheBagBody()
	{
		Game game = new Game();
		game.Login();
		game.Click("ButtonEquip");
		Assert.True(game.IsOpen("Ctrl_EquipCK"));
		game.Click("equip104/Button1");
		// Level 5 at quality 3: 5 * 2.8 = 14.
		Assert.Equal("出售(价格:14)", game.Text("View_EquipTip/Textbtn1"));
		game.Click("View_EquipTip/Button1");
		Assert.Null(game.server.Account.GetEquip(104));
		Assert.Null(GData.GetEquip(104));
		Assert.False(game.Shows("equip104"));
		// The sale adds the price of 14 to the 1000 gold.
		Assert.Equal(1014, game.server.Account.user.gold);
		Assert.Equal("1014", game.Text("Textgold"));
	}

	[Fact]
	public void AWornItemIsNotSold() => Isolated.Run(AWornItemIsNotSoldBody);

	static void AWornItemIsNotSoldBody()
	{
		Game game = new Game();
		game.Login();
		game.Click("ButtonEquip");
		game.Click("equip102/Button1");
		game.Click("View_EquipTip/Button1");
		// Weapon 102 is worn, so it stays and gold is unchanged.
		Assert.Contains("正在使用此装备", game.Screen);
		Assert.NotNull(game.server.Account.GetEquip(102));
		Assert.True(game.Shows("equip102"));
		Assert.Equal(1000, GData.user.gold);
	}

	[Fact]
	public void LockTogglesButNotInTheTemporaryBag() => Isolated.Run(LockTogglesButNotInTheTemporaryBagBody);

	static void LockTogglesButNotInTheTemporaryBagBody()
	{
		Server server = new Server();
		server.Start();
		// A bag size of 4 pushes ring 106 into the temporary bag.
		server.Account.user.bagSize = 4;
		Game game = new Game(server: server);
		game.Login();
		game.Click("ButtonEquip");
		Assert.True(game.Shows("View_EquipCKNode2/equip106"));
		Assert.False(game.Shows("View_EquipCKNode1/equip106"));

		game.Click("equip101/Button1");
		Assert.Equal("锁定装备", game.Text("View_EquipTip/Textbtn2"));
		game.Click("View_EquipTip/Button2");
		// Locking is written to both the server and the client, and a second press unlocks.
		Assert.Equal(1, server.Account.GetEquip(101).Lock);
		Assert.Equal(1, GData.GetEquip(101).Lock);
		game.Click("equip101/Button1");
		Assert.Equal("解锁装备", game.Text("View_EquipTip/Textbtn2"));
		game.Click("View_EquipTip/Button2");
		Assert.Equal(0, server.Account.GetEquip(101).Lock);

		game.Click("equip106/Button1");
		game.Click("View_EquipTip/Button2");
		Assert.Contains("临时包裹装备无法锁定", game.Screen);
		Assert.Equal(0, server.Account.GetEquip(106).Lock);
	}

	[Fact]
	public void SellAllOfTwoQualities() => Isolated.Run(SellAllOfTwoQualitiesBody);

	static void SellAllOfTwoQualitiesBody()
	{
		Server server = new Server();
		server.Start();
		// Locking 103 keeps it out of the quality-1 bulk sale.
		server.Account.GetEquip(103).Lock = 1;
		Game game = new Game(server: server);
		game.Login();
		game.Click("ButtonEquip");
		// Quality 1 is picked when the bag opens; add quality 2.
		game.Click("Toggle2");
		game.Click("Buttonyjcs");
		Assert.True(game.IsOpen("Ctrl_Tooltip"));
		game.Click("View_Tooltip/Button1");
		// Sold: 101 (quality 1) and 106 (quality 2); kept: 102 (worn), 103 (locked), 104, 105.
		Assert.Equal(new[] { 102, 103, 104, 105 }, server.Account.equiplist.ConvertAll(e => e.UID));
		Assert.Equal(new[] { 102, 103, 104, 105 }, GData.equiplist.ConvertAll(e => e.UID));
		Assert.False(game.Shows("equip101"));
		// The two sold items together add 4 gold to the 1000.
		Assert.Equal(1004, GData.user.gold);
	}

	[Fact]
	public void StatHelpListsTheDescriptions() => Isolated.Run(StatHelpListsTheDescriptionsBody);

	static void StatHelpListsTheDescriptionsBody()
	{
		Game game = new Game();
		game.Login();
		OpenEquip(game);
		game.Click("ButtonDir");
		Assert.True(game.IsOpen("Ctrl_EquipPropertyDir"));
		// The help opens on move speed and lists the other stat descriptions below it.
		Assert.Equal("移动速度", game.Text("propertyGroup/Textlabel"));
		Assert.Equal("增加英雄移动的速度", game.Text("propertyGroup/Textvalue"));
		Assert.Contains("提高怪物获得异常状态的概率", game.Screen);
		game.Click("View_EquipPropertyDir/Buttonclose");
		Assert.False(game.IsOpen("Ctrl_EquipPropertyDir"));
	}
}
