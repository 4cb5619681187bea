using System.Collections.Generic;
using System.Reflection;

namespace hotfix
{
	/// <summary>
	/// The hero's stats in battle. Public fields, since Logic changes them by name; the stat names
	/// are those of SData_Equip.
	/// </summary>
	public class BattlePlayerProperty
	{
		public float HP;
		public float HPMax;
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
		public int B_Count;
		public float B_Time;
		public float C_Scale;
		public int Arms_Count;
		public float Arms_CritValue;
		public int Arms_xixue;
		public int Lv;
		public float Exp;
		public int ExpMax;

		static readonly string[] fixedFields = { "HP", "HPMax", "Lv", "Exp", "ExpMax" };

		/// <summary>Adds every stat of o (a bonus record: HP there is extra max HP) to this one.</summary>
		public void add(BattlePlayerProperty o)
		{
			foreach (FieldInfo f in GetType().GetFields())
			{
				if (f.FieldType == typeof(int)) f.SetValue(this, (int)f.GetValue(this) + (int)f.GetValue(o));
				else f.SetValue(this, (float)f.GetValue(this) + (float)f.GetValue(o));
			}
		}

		/// <summary>
		/// Sets every stat to the hero's table value plus the bonus bp; HPMax is table HP plus bp.HP
		/// and the current HP moves by as much as HPMax does. Level and exp stay.
		/// </summary>
		public void playerAdd(BattlePlayerProperty bp, Table_Player table)
		{
			foreach (FieldInfo f in GetType().GetFields())
			{
				if (System.Array.IndexOf(fixedFields, f.Name) >= 0) continue;
				FieldInfo t = table.GetType().GetField(f.Name);
				float v = (t == null ? 0f : System.Convert.ToSingle(t.GetValue(table))) + System.Convert.ToSingle(f.GetValue(bp));
				if (f.FieldType == typeof(int)) f.SetValue(this, (int)v);
				else f.SetValue(this, v);
			}
			float max = table.HP + bp.HP;
			HP += max - HPMax;
			HPMax = max;
			if (HP > HPMax) HP = HPMax;
		}

		/// <summary>The stats in the order of Ctrl_PropertyNode.plist (0 for a stat the hero lacks).</summary>
		public List<float> toList()
		{
			List<float> list = new List<float>();
			foreach (PropertyData p in Ctrl_PropertyNode.plist)
			{
				FieldInfo f = GetType().GetField(p.key);
				list.Add(f == null ? 0f : System.Convert.ToSingle(f.GetValue(this)));
			}
			return list;
		}

		/// <summary>The bonus of a passive skill row: its stat columns of the same names.</summary>
		public static BattlePlayerProperty createToSkill2(Table_Skill2 table)
		{
			BattlePlayerProperty bp = new BattlePlayerProperty();
			foreach (FieldInfo f in bp.GetType().GetFields())
			{
				FieldInfo t = table.GetType().GetField(f.Name);
				if (t == null || t.FieldType != typeof(int) || f.Name == "Lv") continue;
				if (f.FieldType == typeof(int)) f.SetValue(bp, (int)t.GetValue(table));
				else f.SetValue(bp, (float)(int)t.GetValue(table));
			}
			return bp;
		}
	}
}
