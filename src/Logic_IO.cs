using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using HotBag;

namespace hotfix
{
	/// <summary>
	/// The game's local files: the settings (GameSite: floatList volumes of music and sound,
	/// stringList saved phone number and login token) and the save of an unfinished battle.
	/// </summary>
	public class Logic_IO
	{
		public static SerializableTableNode GameSite;
		public static BattleSave olddata;

		static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		static string sitepath { get { return HotBagConfig.DataPath + "gamesite.json"; } }
		static string savepath { get { return HotBagConfig.DataPath + "battlesave.json"; } }

		public static void readGameConfig()
		{
			GameSite = File.Exists(sitepath) ? JsonSerializer.Deserialize<SerializableTableNode>(File.ReadAllText(sitepath), options) : null;
			if (GameSite == null || GameSite.floatList.Count < 2 || GameSite.stringList.Count < 2)
			{
				GameSite = new SerializableTableNode();
				GameSite.floatList.AddRange(new float[] { 1f, 1f });
				GameSite.stringList.AddRange(new string[] { "", "" });
			}
		}

		public static void saveGameConfig()
		{
			Directory.CreateDirectory(HotBagConfig.DataPath);
			File.WriteAllText(sitepath, JsonSerializer.Serialize(GameSite, options));
		}

		/// <summary>Reads the battle save into olddata, null when there is none.</summary>
		public static void read()
		{
			olddata = File.Exists(savepath) ? JsonSerializer.Deserialize<BattleSave>(File.ReadAllText(savepath), options) : null;
		}

		public static void clear()
		{
			olddata = null;
			if (File.Exists(savepath)) File.Delete(savepath);
		}

		/// <summary>
		/// Saves the running battle after the boss of factory mfid fell, for this version and user: the
		/// run (map, hero, RandomStr), the battle time, kills, gold and drops, and the hero's level, exp
		/// and the skills it shows.
		/// </summary>
		public static void save(BattleManager battle, int mfid)
		{
			BattleInfo info = battle.info;
			BattlePlayerProperty p = battle.player.property;
			BattleSave s = new BattleSave { version = Common.savedataversion, userid = GData.user.userid };
			s.mapid = GData.useLevel.UID;
			s.playerid = GData.useRole.UID;
			s.RandomStr = GData.RandomStr;
			s.mfid = mfid;
			s.gametime = info.gametime;
			s.killCount = info.killCount;
			s.killBoss = info.killBoss;
			s.addGold = info.addGold;
			s.demoAddGold = info.demoAddGold;
			s.addEquip = info.addEquipList.ConvertAll(e => e.UID);
			s.demoAddEquip = info.demoAddEquipList.ConvertAll(e => e.UID);
			s.lv = p.Lv;
			s.exp = p.Exp;
			foreach (BattlePlayerSkill k in battle.player.skilllist)
			{
				if (k.showType != 1) continue;
				s.skills.Add(k.type);
				s.skills.Add(k.tid);
			}
			write(s);
		}

		public static void write(BattleSave s)
		{
			olddata = s;
			Directory.CreateDirectory(HotBagConfig.DataPath);
			File.WriteAllText(savepath, JsonSerializer.Serialize(s, options));
		}
	}

	/// <summary>
	/// An unfinished battle as Logic_IO keeps it, for the version and user that saved it: map and hero
	/// uids, the RandomStr that signs the run's requests, the boss factory reached and the battle time
	/// then, kills, gold (server-counted and picked up), equipment uids of both, the hero's level and
	/// exp, and its skills as pairs (type, table id).
	/// </summary>
	public class BattleSave
	{
		public int version;
		public int userid;
		public int mapid;
		public int playerid;
		public string RandomStr = "";
		public int mfid;
		public float gametime;
		public int killCount;
		public int killBoss;
		public int addGold;
		public int demoAddGold;
		public List<int> addEquip = new List<int>();
		public List<int> demoAddEquip = new List<int>();
		public int lv = 1;
		public float exp;
		public List<int> skills = new List<int>();
	}
}
