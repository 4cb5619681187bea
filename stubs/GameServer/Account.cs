// Stand-in for the game's server: the account it keeps in memory (JSON keys = the client's SData_* field names).
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GameServer
{
	public class User
	{
		public int userid;
		public string usershowid = "";
		public int gold;
		public int energy;
		public int maxEnergy;
		public int etime;
		public int energyBuyCount;
		public int energyBuyCountMax;
		public int bagSize;
		public int mapInCount;
	}

	public class Player
	{
		public int UID;
		public int TID;
		public int sld;
		public int working;
		public List<int> equiplist = new List<int>();
		public List<int> evolutionlist = new List<int>();
	}

	public class Equip
	{
		public int UID;
		public int TID;
		public int Lock;
		public int Color;
		public int Lv;
		/// <summary>Stats and enchants: only those not 0 are sent.</summary>
		[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
		public int HP, Regeneration, DEF, Speed, ADSpeed, APSpeed, ADScale, APScale, AddBlock, Crit, CritValue,
			Repel, Impale, Spirit, AddExp, AddGold, Lucky, B_Speed, C_Scale, Hit;
		[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
		public int FmId1, FmId2, FmId3, FmId4, FmId5, FmIValue1, FmIValue2, FmIValue3, FmIValue4, FmIValue5;
	}

	public class MapRec
	{
		public int UID;
		public int TID;
		public int count;
	}

	public class Employ
	{
		public int UID;
		public int TID;
		public int working;
		public int PlayerID;
	}

	public class TaskRec
	{
		public int ID;
		public int progress;
		public int done;
	}

	/// <summary>The one account: the records the client sees, plus the server's own counters.</summary>
	public class Account
	{
		public User user = new User();
		public List<Player> playerlist = new List<Player>();
		public List<Equip> equiplist = new List<Equip>();
		public List<MapRec> maplist = new List<MapRec>();
		public List<Employ> employlist = new List<Employ>();
		public List<int> powerlist = new List<int>();
		/// <summary>New-player task progress, one per Table_NewPlayerReward row.</summary>
		public List<TaskRec> tasks = new List<TaskRec>();
		/// <summary>Next record UID.</summary>
		public int nextUID;
		/// <summary>The server's date (yyyy-MM-dd) on which energyBuyCount was last restored to energyBuyCountMax.</summary>
		public string energyBuyDay;
		/// <summary>Unix time (s) the current energy period started.</summary>
		public long energyStamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

		public int NewUID()
		{
			return nextUID++;
		}

		public Player GetPlayer(int uid)
		{
			return playerlist.Find(p => p.UID == uid);
		}

		public Equip GetEquip(int uid)
		{
			return equiplist.Find(e => e.UID == uid);
		}

		/// <summary>The hero wearing the item, or null.</summary>
		public Player Wearer(int equipUID)
		{
			return playerlist.Find(p => p.equiplist.Contains(equipUID));
		}

		/// <summary>A hero's gear level as the client's Logic.getPlayerEquipLV: the sum of the Lv of the worn items.</summary>
		public int GearLevel(Player p)
		{
			int lv = 0;
			foreach (int uid in p.equiplist)
			{
				Equip e = uid > 0 ? GetEquip(uid) : null;
				if (e != null) lv += e.Lv;
			}
			return lv;
		}
	}
}
