using System.IO;
using System.Text.Json;
using UnityEngine;

namespace HotBag
{
	public static class HotBagConfig
	{
		/// <summary>The folder of the game's local files, with a closing slash.</summary>
		public static string DataPath = Application.persistentDataPath + "/";
	}

	/// <summary>Writes and reads the serialized table file that table mode 3 loads.</summary>
	public static class GameSaveData
	{
		static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static void saveTable(string path, SerializableTableAll table)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, JsonSerializer.Serialize(table, options));
		}

		public static object readTable(string path)
		{
			if (!File.Exists(path)) return null;
			return JsonSerializer.Deserialize<SerializableTableAll>(File.ReadAllText(path), options);
		}
	}
}
