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

		/// <summary>Saves the running battle after the boss of factory mfid fell, for this version and user.</summary>
		public static void save(BattleManager battle, int mfid)
		{
			olddata = new BattleSave { version = Common.savedataversion, userid = GData.user.userid };
			Directory.CreateDirectory(HotBagConfig.DataPath);
			File.WriteAllText(savepath, JsonSerializer.Serialize(olddata, options));
		}
	}

	/// <summary>An unfinished battle as Logic_IO keeps it, for the version and user that saved it.</summary>
	public class BattleSave
	{
		public int version;
		public int userid;
	}
}
