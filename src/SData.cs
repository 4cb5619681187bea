using System;
using System.Collections.Generic;
using System.Reflection;
using LitJson;

namespace hotfix
{
	/// <summary>A record from the server: init fills each public int, float or string field from the key of its name.</summary>
	public class SDataBase
	{
		public virtual void init(JsonData data)
		{
			foreach (FieldInfo f in GetType().GetFields())
			{
				if (!data.ContainsKey(f.Name) || data[f.Name] == null) continue;
				string s = data[f.Name].ToString();
				if (f.FieldType == typeof(int)) f.SetValue(this, Convert.ToInt32(s));
				else if (f.FieldType == typeof(float)) f.SetValue(this, float.Parse(s));
				else if (f.FieldType == typeof(string)) f.SetValue(this, s);
			}
		}

		protected static List<int> intList(JsonData data, string key)
		{
			List<int> list = new List<int>();
			if (data.ContainsKey(key))
				for (int i = 0; i < data[key].Count; i++) list.Add(Convert.ToInt32(data[key][i].ToString()));
			return list;
		}
	}

	/// <summary>The account.</summary>
	public class SData_User : SDataBase
	{
		public int userid;
		public string usershowid = "";
		public int gold;
		public int energy;
		public int maxEnergy;
		/// <summary>Seconds until the next energy point.</summary>
		public int etime;
		public int energyBuyCount;
		public int energyBuyCountMax;
		public int bagSize;
		public int mapInCount;
	}

	/// <summary>An owned hero: sld is mastery, working above 0 while at a job, equiplist the item uid of each slot.</summary>
	public class SData_Player : SDataBase
	{
		public int UID;
		public int TID;
		public int sld;
		public int working;
		public List<int> equiplist = new List<int>();
		public List<int> evolutionlist = new List<int>();
		public Table_Player table;

		public override void init(JsonData data)
		{
			base.init(data);
			equiplist = intList(data, "equiplist");
			evolutionlist = intList(data, "evolutionlist");
		}

		public void initTable()
		{
			table = TableData.getTableData(TableNames.Table_Player, TID) as Table_Player;
		}

		/// <summary>Whether the hero wears an item of table row id.</summary>
		public bool useEquipType(int id)
		{
			for (int i = 0; i < equiplist.Count; i++)
			{
				SData_Equip equip = GData.GetEquip(equiplist[i]);
				if (equip != null && equip.TID == id) return true;
			}
			return false;
		}
	}

	public class SData_Equip : SDataBase
	{
		public int UID;
		public int TID;
		public int Lock;
		public int Color;
		public int Lv;
		public float HP;
		public float Regeneration;
		public float DEF;
		public float Speed;
		public int ADScale;
		public float ADSpeed;
		public int APScale;
		public float APSpeed;
		public float Hit;
		public float AddBlock;
		public float Crit;
		public float Repel;
		public float Impale;
		public float Spirit;
		public float CritValue;
		public float AddExp;
		public float AddGold;
		public float Lucky;
		public float B_Speed;
		public float C_Scale;
		public int FmId1;
		public int FmId2;
		public int FmId3;
		public int FmId4;
		public int FmId5;
		public int FmIValue1;
		public int FmIValue2;
		public int FmIValue3;
		public int FmIValue4;
		public int FmIValue5;
		public Table_Equip table;
		/// <summary>The heroes that have been shown this item, so it no longer marks their slot.</summary>
		public List<int> seelist = new List<int>();

		public override void init(JsonData data)
		{
			base.init(data);
			initTable();
		}

		public void initTable()
		{
			table = TableData.getTableData(TableNames.Table_Equip, TID) as Table_Equip;
		}

		public bool playersee(int playeruid)
		{
			return seelist.Contains(playeruid);
		}

		/// <summary>The item's stats that are not 0, in the order of Ctrl_PropertyNode.plist.</summary>
		public List<SData_KeyValue> getPropertyKV()
		{
			List<SData_KeyValue> list = new List<SData_KeyValue>();
			foreach (PropertyData p in Ctrl_PropertyNode.plist)
			{
				FieldInfo f = GetType().GetField(p.key);
				if (f == null) continue;
				float value = Convert.ToSingle(f.GetValue(this));
				if (value != 0) list.Add(new SData_KeyValue { key = p.key, value = value });
			}
			return list;
		}
	}

	public class SData_KeyValue
	{
		public string key;
		public float value;
	}

	public class SData_Map : SDataBase
	{
		public int UID;
		public int TID;
		/// <summary>Runs cleared.</summary>
		public int count;
		/// <summary>Opened by the last settlement and not looked at yet.</summary>
		public bool isNew = false;
		public Table_Map table;

		public void initTable()
		{
			table = TableData.getTableData(TableNames.Table_Map, TID) as Table_Map;
		}
	}

	public class SData_Employ : SDataBase
	{
		public int UID;
		public int TID;
		public int working;
		public int PlayerID;
		public Table_Employ table;

		public void initTable()
		{
			table = TableData.getTableData(TableNames.Table_Employ, TID) as Table_Employ;
		}
	}

	/// <summary>A new-player task and its progress.</summary>
	public class SData_NewPlayerReward : SDataBase
	{
		public int ID;
		public int progress;
		public int done;
	}

	/// <summary>A skill's enhancement: its id and level, changed by name through Logic.changeSkillProperty.</summary>
	public class SData_SkillEnhance
	{
		public int Skill_ID;
		public int Skill_Lv;
	}
}
