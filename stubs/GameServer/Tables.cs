// Stand-in for the game's server: the game tables it reads (Assets/Resources/Ng7Config.json rows, Ng7Config2.json headers).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace GameServer
{
	/// <summary>One table row, its cells read by header name.</summary>
	public class Row
	{
		public Dictionary<string, string> cells = new Dictionary<string, string>();

		public string S(string col)
		{
			string v;
			return cells.TryGetValue(col, out v) ? v : "";
		}

		public int I(string col)
		{
			string v = S(col);
			if (v == "") return 0;
			int i;
			if (int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
			return (int)double.Parse(v, CultureInfo.InvariantCulture);
		}

		public int ID { get { return I("ID"); } }
	}

	/// <summary>The tables of the game as rows by table hash (the hashes of src/TableNames.cs).</summary>
	public class Tables
	{
		public const string Player = "636da1d35e805b00eae0fcd8333f9234";
		public const string Evolution = "42f0d762a8587dbb364ddde4f6a4fc6d";
		public const string EXlvlup = "f62979b20edeaecd2c8f91938afd4836";
		public const string Map = "46f3ea056caa3126b91f3f70beea068c";
		public const string Employ = "113985d3ae8da82c68f1cc0dbf2cfc7e";
		public const string Equip = "e21cb1601ae1eb900b5812547b58810f";
		public const string Effect = "a62d22910732d5343689f5117999abfa";
		public const string Item = "7d74f3b92b19da5e606d737d339a9679";
		public const string MonsterFactory = "9b19a8dc64681417da50f527eb4b792e";
		public const string RewardConfig = "ab1673def9b35510ae5e3434becbee9e";
		public const string NewPlayerReward = "912d08d0d03077d090083400d8870731";

		public string resources;
		Dictionary<string, List<Row>> tables = new Dictionary<string, List<Row>>();

		/// <summary>Assets/Resources: GAME_ASSETS (the Assets folder), else the first folder up from the executable or the current directory that holds Assets/Resources.</summary>
		public static string FindResources()
		{
			string env = Environment.GetEnvironmentVariable("GAME_ASSETS");
			if (!string.IsNullOrEmpty(env)) return Path.Combine(env, "Resources");
			foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
			{
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					string r = Path.Combine(d.FullName, "Assets", "Resources");
					if (Directory.Exists(r)) return r;
				}
			}
			throw new DirectoryNotFoundException("Assets/Resources not found (set GAME_ASSETS)");
		}

		public Tables(string resources)
		{
			this.resources = resources;
			using JsonDocument data = JsonDocument.Parse(File.ReadAllText(Path.Combine(resources, "Ng7Config.json")));
			using JsonDocument head = JsonDocument.Parse(File.ReadAllText(Path.Combine(resources, "Ng7Config2.json")));
			foreach (JsonProperty t in data.RootElement.EnumerateObject())
			{
				JsonElement cols;
				if (!head.RootElement.TryGetProperty(t.Name, out cols)) continue;
				List<Row> rows = new List<Row>();
				foreach (JsonElement r in t.Value.EnumerateArray())
				{
					Row row = new Row();
					int i = 0;
					foreach (JsonElement c in r.EnumerateArray())
					{
						if (i >= cols.GetArrayLength()) break;
						row.cells[cols[i].GetString()] = c.ValueKind == JsonValueKind.String ? c.GetString() : c.GetRawText();
						i++;
					}
					rows.Add(row);
				}
				tables[t.Name] = rows;
			}
		}

		public List<Row> List(string table)
		{
			List<Row> rows;
			return tables.TryGetValue(table, out rows) ? rows : new List<Row>();
		}

		public Row Get(string table, int id)
		{
			foreach (Row r in List(table))
				if (r.ID == id) return r;
			return null;
		}

		/// <summary>
		/// Mastery level from total mastery, as the client's Logic_Hero.getHeroLVAndSLD: the ID of the last
		/// Table_EXlvlup row whose HJ (total mastery at which that level starts) is at most sld.
		/// </summary>
		public int MasteryLevel(int sld)
		{
			int lv = 0;
			foreach (Row r in List(EXlvlup))
				if (r.I("HJ") <= sld) lv = r.ID;
			return lv;
		}
	}
}
