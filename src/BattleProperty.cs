namespace hotfix
{
	/// <summary>A monster's stats in battle: its Table_Monster row plus the additions of its factory row.</summary>
	public class BattleMonsterProperty
	{
		public float HP;
		public float HPMax;
		public float Atk;
		/// <summary>Seconds between two contact hits on the hero.</summary>
		public float AtkGap;
		public float Speed;
		public float Push;
		public float PushPro;
		public float Impale;
		public float Dodge;
		public float Parry;
		public float Crit;
		public float CritValue;
		public float BuffResist;
		public float BuffTime;
		/// <summary>Damage taken in percent from skills of element 0..5 (Element).</summary>
		public float Element0;
		public float Element1;
		public float Element2;
		public float Element3;
		public float Element4;
		public float Element5;
		/// <summary>Boss level (above 0 for a boss), last monster flag, factory id and drop (RewardConfig id).</summary>
		public int MLv;
		public int Last;
		public int MFID;
		public string Rewards = "";

		public static BattleMonsterProperty create(Table_Monster m, Table_MonsterFactory f)
		{
			BattleMonsterProperty p = new BattleMonsterProperty();
			p.HP = p.HPMax = m.HP + f.HP;
			p.Atk = m.Atk + f.Atk;
			p.AtkGap = m.AtkGap;
			p.Speed = m.Speed + f.MoveSpeed;
			p.Push = m.Push + f.Push;
			p.PushPro = m.PushPro + f.PushPro;
			p.Impale = m.Impale + f.Impale;
			p.Dodge = m.Dodge + f.Dodge;
			p.Parry = m.Parry + f.Parry;
			p.Crit = m.Crit + f.Crit;
			p.CritValue = m.CritValue + f.CritValue;
			p.BuffResist = m.BuffResist + f.BuffResist;
			p.BuffTime = m.BuffTime + f.BuffTime;
			p.Element0 = m.Element0;
			p.Element1 = m.Element1;
			p.Element2 = m.Element2;
			p.Element3 = m.Element3;
			p.Element4 = m.Element4;
			p.Element5 = m.Element5;
			p.MLv = f.MLv;
			p.Last = f.Last;
			p.MFID = f.ID;
			p.Rewards = f.Rewards ?? "";
			return p;
		}
	}

	/// <summary>What the hero's gear adds to one skill type (skillID is the SkillType).</summary>
	public class BattleSkillProperty
	{
		public int skillID;
		public float Atk;
		public float AtkGap;
		public float Speed;
		public float Push;
		public float PushPro;
		public float Impale;
		public int Hp;
		public float Hit;
		public float AddBlock;
		public float Crit;
		public float CritValue;
		public int BuffTime;
		public float MaxTime;

		public static BattleSkillProperty create(SData_SkillEnhance se)
		{
			BattleSkillProperty p = new BattleSkillProperty();
			p.skillID = se.Skill_ID;
			return p;
		}
	}

	/// <summary>
	/// A skill the hero has in battle: type 1 active (skill1 fires it), type 2 passive (skill2 its
	/// stats). codetype is the SkillType, tid the table row of the level, hurt the damage dealt since
	/// ctime (battle seconds). showType 1 shows it in the skill bar; 2 is a skill that only gear gives.
	/// </summary>
	public class BattlePlayerSkill
	{
		public int type;
		public int showType = 1;
		public int codetype;
		public int tid;
		public int lv;
		public int maxlv;
		public float ctime;
		public float hurt;
		public BC_PlayerSkill skill1;
		public BattlePlayerProperty skill2;

		public static BattlePlayerSkill createZDSkill(Table_Skill1 table, BC_PlayerSkill skill, float time)
		{
			return new BattlePlayerSkill { type = 1, codetype = table.SkillType, tid = table.ID, lv = table.Lv, maxlv = table.MaxLv, ctime = time, skill1 = skill };
		}

		public static BattlePlayerSkill createBDSkill(Table_Skill2 table)
		{
			return new BattlePlayerSkill { type = 2, codetype = table.SkillType, tid = table.ID, lv = table.Lv, maxlv = table.MaxLv, skill2 = BattlePlayerProperty.createToSkill2(table) };
		}
	}

	/// <summary>
	/// The result of one hit. type 0 ignored, 1 still under hit protection, 2 landed; hp the damage,
	/// push the knock-back speed, bufftime the factor of the buff's time.
	/// </summary>
	public class HitData
	{
		public int type;
		public bool hit;
		public bool parry;
		public bool crit;
		public bool pushpro;
		public float push;
		public bool impale;
		public bool addbuff;
		public float bufftime;
		public float hp;
		public bool iskill;
	}

	/// <summary>Skill elements; monster column ElementN is the damage taken from element N.</summary>
	public class Element
	{
		public const int Save = 0;
		public const int Metal = 1;
		public const int Wood = 2;
		public const int Water = 3;
		public const int Fire = 4;
		public const int Earth = 5;
	}
}
