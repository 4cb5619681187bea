using System.Collections.Generic;
using UnityEngine;

namespace hotfix
{
	/// <summary>The game's state: the account from the server and what the screens pass on.</summary>
	public class GData
	{
		public static SData_User user = new SData_User();
		public static List<SData_Player> playerlist = new List<SData_Player>();
		public static List<SData_Equip> equiplist = new List<SData_Equip>();
		public static List<SData_Map> maplist = new List<SData_Map>();
		public static List<SData_Employ> employlist = new List<SData_Employ>();
		public static List<int> powerlist = new List<int>();
		public static List<SData_NewPlayerReward> nprlist = new List<SData_NewPlayerReward>();
		public static List<int> undoneNprlist = new List<int>();
		public static List<SData_Player> mercenarys = new List<SData_Player>();

		/// <summary>The periodic energy refresh, started at login.</summary>
		public static EnergyRefresh hhb = new EnergyRefresh();

		public static bool serverclose = false;
		public static string serverclosetext = "";
		public static bool opentest = false;

		/// <summary>The hero and map of the battle to start, and the random string that signs its requests.</summary>
		public static SData_Player useRole;
		public static SData_Map useLevel;
		public static string RandomStr = "";
		/// <summary>Greater than 0 while a battle runs.</summary>
		public static int battleType = 0;
		public static Vector2 yaogan = Vector2.zero;
		public static Vector2 ygangle = Vector2.right;
		public static List<Table_Evolution> superskill = new List<Table_Evolution>();

		/// <summary>What the last settlement brought: mastery pairs (hero uid, gain), heroes, maps, jobs.</summary>
		public static List<int> newSLDlist = new List<int>();
		public static List<int> newSLDHerolist = new List<int>();
		public static List<SData_Map> newMaplist = new List<SData_Map>();
		public static List<SData_Employ> newEmploylist = new List<SData_Employ>();

		/// <summary>The equipment screen's choice: the item, slot type, hero and slot.</summary>
		public static SData_Equip equip;
		public static int equipType = 0;
		public static int equipJobUID = 0;
		public static int equipJobTID = 0;
		public static int equippos = 0;

		/// <summary>
		/// The stats of GData.useRole as a battle starts them before gear (its Table_Player row), in
		/// the order of BattlePlayerProperty.toList.
		/// </summary>
		public static List<float> getDefaultJobProperty()
		{
			useRole.initTable();
			BattlePlayerProperty p = new BattlePlayerProperty();
			p.playerAdd(new BattlePlayerProperty(), useRole.table);
			return p.toList();
		}

		public static SData_Player GetPlayer(int uid)
		{
			return playerlist.Find(p => p.UID == uid);
		}

		public static SData_Player GetPlayerTableID(int tid)
		{
			return playerlist.Find(p => p.TID == tid);
		}

		public static SData_Equip GetEquip(int uid)
		{
			return equiplist.Find(e => e.UID == uid);
		}

		/// <summary>The hero who wears the item, or null.</summary>
		public static SData_Player GetEquipUser(SData_Equip equip)
		{
			return playerlist.Find(p => p.equiplist.Contains(equip.UID));
		}

		/// <summary>The job the hero works at, or null.</summary>
		public static SData_Employ GetEmployPlayerUID(int playeruid)
		{
			return employlist.Find(e => e.working > 0 && e.PlayerID == playeruid);
		}

		/// <summary>Puts the item on the hero's slot pos (from 1), taking it off whoever wore it.</summary>
		public static void AddEquip(int equipuid, int playeruid, int pos)
		{
			RemoveEquip(equipuid);
			SData_Player player = GetPlayer(playeruid);
			if (player != null) player.equiplist[pos - 1] = equipuid;
		}

		public static void RemoveEquip(int equipuid)
		{
			foreach (SData_Player player in playerlist)
			{
				int i = player.equiplist.IndexOf(equipuid);
				if (i >= 0) player.equiplist[i] = 0;
			}
		}

		public static void SellEquip(SData_Equip equip)
		{
			RemoveEquip(equip.UID);
			equiplist.Remove(equip);
		}

		public static void SellEquipToID(int uid)
		{
			SData_Equip equip = GetEquip(uid);
			if (equip != null) SellEquip(equip);
		}
	}
}
