using System.Collections.Generic;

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
	}
}
