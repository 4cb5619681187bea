using System;
using System.Collections.Generic;
using UnityEngine;

namespace hotfix
{
	/// <summary>
	/// The running battle of GData.useRole on GData.useLevel: builds the hero, the map and the
	/// monster factories, creates monsters, bullets, skills and items, and runs every battle
	/// object (BGO) each frame. Positions are scene units (the screen is FScene.w x FScene.h).
	/// </summary>
	public class BattleManager
	{
		public static BattleManager instance;
		public Ctrl_Battle ctrlbattle;
		public BattleInfo info;
		public BC_Player player;
		public List<BC_Monster> monsters = new List<BC_Monster>();
		List<BGO> bgos = new List<BGO>();
		BattleMap map;
		Table_Map table;
		/// <summary>Stands still under a pop-up: Update and FixedUpdate skip the battle objects.</summary>
		bool paused;
		/// <summary>A saved battle for the next init to resume (Ctrl_SaveDataTip), or null.</summary>
		public static BattleSave resume;

		public void init(Ctrl_Battle ctrl)
		{
			instance = this;
			ctrlbattle = ctrl;
			info = new BattleInfo();
			BattleSave save = resume;
			resume = null;
			FScene.init();
			GData.yaogan = Vector2.zero;
			GData.useLevel.initTable();
			table = GData.useLevel.table;
			map = new BattleMap();
			map.init(table);
			createPlayer();
			BGO mf = add(BGO.Type_MF);
			foreach (TableBase t in TableData.getTableList(TableNames.Table_MonsterFactory))
			{
				Table_MonsterFactory f = t as Table_MonsterFactory;
				if (f.MapLevel != table.MFList) continue;
				if (save != null && (f.Time2 < save.gametime || f.MLv > 0 && f.ID <= save.mfid)) continue;
				BC_MF com = addCom(mf, "BC_MF" + f.Model) as BC_MF;
				if (com == null) continue;
				com.table = f;
				com.init();
			}
			foreach (int id in GData.useRole.evolutionlist)
			{
				Table_Evolution e = TableData.getTableData(TableNames.Table_Evolution, id) as Table_Evolution;
				if (e == null || e.LX != 1) continue;
				info.superskill.Add(e);
				info.aidSkillLIst.Add(e.JHPFBD1);
				info.aidSkillLIst.Add(e.JHPFBD2);
			}
			foreach (TableBase t in TableData.getTableList(TableNames.Table_Skill1))
			{
				Table_Skill1 s = t as Table_Skill1;
				if (s.Lv == 1 && s.SkillPR > 0 && (s.RolePR == 0 || s.RolePR == player.table.ID)) info.zdcodetypelist.Add(s.SkillType);
			}
			foreach (TableBase t in TableData.getTableList(TableNames.Table_Skill2))
			{
				Table_Skill2 s = t as Table_Skill2;
				if (s.Lv == 1 && s.SkillPR > 0) info.bdcodetypelist.Add(s.SkillType);
			}
			if (save != null) restore(save);
			else ctrlbattle.gameStartAward();
		}

		/// <summary>
		/// Puts a saved battle back (its passed factories were left out): time, kills, gold, drops, and
		/// the hero's level, exp and skills at their levels; an evolved skill replaces its main skill
		/// again.
		/// </summary>
		void restore(BattleSave s)
		{
			info.gametime = s.gametime;
			info.killCount = s.killCount;
			info.killBoss = s.killBoss;
			info.addGold = s.addGold;
			info.demoAddGold = s.demoAddGold;
			info.addEquipList = s.addEquip.ConvertAll(GData.GetEquip).FindAll(e => e != null);
			info.demoAddEquipList = s.demoAddEquip.ConvertAll(GData.GetEquip).FindAll(e => e != null);
			player.property.Lv = s.lv;
			player.property.Exp = s.exp;
			Table_Lvup lv = TableData.getTableData(TableNames.Table_Lvup, s.lv) as Table_Lvup;
			if (lv != null) player.property.ExpMax = lv.NeedExp;
			for (int i = 0; i + 1 < s.skills.Count; i += 2)
			{
				TableBase t = TableData.getTableData(s.skills[i] == 1 ? TableNames.Table_Skill1 : TableNames.Table_Skill2, s.skills[i + 1]);
				int type = t is Table_Skill1 t1 ? t1.SkillType : t is Table_Skill2 t2 ? t2.SkillType : 0;
				Table_Evolution evo = info.superskill.Find(e => e.JHFX1 == type || e.JHFX2 == type);
				if (evo != null)
				{
					info.superskill.Remove(evo);
					info.zdcodetypelist = info.zdcodetypelist.ConvertAll(c => c == evo.JHPFZJN ? type : c);
					player.SuperSkillLvup(evo.JHPFZJN, type);
				}
				if (type > 0) player.AddSkill(new SkillPR { type = s.skills[i], id = t.ID, codetype = type });
			}
		}

		/// <summary>
		/// The hero: Table_Player stats plus gear (base stats, enchantments by Table_Effect.Type, a
		/// Skill_ID enchantment as skill levels) and power-ups, then the start skills of Skills.
		/// </summary>
		void createPlayer()
		{
			SData_Player role = GData.useRole;
			role.initTable();
			BGO bgo = add(BGO.Type_Player);
			player = bgo.addCom<BC_Player>();
			player.table = role.table;
			player.initGO(scene("ysplayer", role.table.Role, 0, 0));
			player.equipproperty = new BattlePlayerProperty();
			player.skillZQList = new List<SData_SkillEnhance>();
			foreach (int uid in role.equiplist)
			{
				SData_Equip e = GData.GetEquip(uid);
				if (e == null) continue;
				Logic.addEquipBaseProperty(player.equipproperty, e);
				int[] ids = { e.FmId1, e.FmId2, e.FmId3, e.FmId4, e.FmId5 };
				int[] values = { e.FmIValue1, e.FmIValue2, e.FmIValue3, e.FmIValue4, e.FmIValue5 };
				for (int i = 0; i < 5; i++)
				{
					Table_Effect fm = TableData.getTableData(TableNames.Table_Effect, ids[i]) as Table_Effect;
					if (fm == null) continue;
					if (fm.Skill_ID == 0)
					{
						Logic.changePlayerProperty(player.equipproperty, fm.Type, values[i]);
						continue;
					}
					SData_SkillEnhance se = player.skillZQList.Find(x => x.Skill_ID == fm.Skill_ID);
					if (se == null) player.skillZQList.Add(se = new SData_SkillEnhance { Skill_ID = fm.Skill_ID });
					Logic.changeSkillProperty(se, fm.Type, values[i]);
				}
			}
			for (int i = 0; i < GData.powerlist.Count; i++)
			{
				Table_AddPower p = TableData.getTableData(TableNames.Table_AddPower, (101 + i) * 1000 + GData.powerlist[i]) as Table_AddPower;
				if (p != null) Logic.changePlayerProperty(player.equipproperty, p.PType, p.PValue);
			}
			player.property = new BattlePlayerProperty();
			player.property.Lv = 1;
			Table_Lvup lv = TableData.getTableData(TableNames.Table_Lvup, 1) as Table_Lvup;
			if (lv != null) player.property.ExpMax = lv.NeedExp;
			player.changeProperty();
			bgo.addCom<BC_PlayerMove>().player = player;
			foreach (string s in role.table.Skills.Split('|'))
			{
				Table_Skill1 t = TableData.getTableData(TableNames.Table_Skill1, int.Parse(s)) as Table_Skill1;
				if (t != null) player.AddSkill(new SkillPR { type = 1, id = t.ID, codetype = t.SkillType });
			}
			foreach (SData_SkillEnhance se in player.skillZQList) player.addEquipSkill(se, table.AddSkillLv);
		}

		public void FixedUpdate(float deltaTime)
		{
			if (paused) return;
			for (int i = 0; i < bgos.Count; i++) bgos[i].FixedUpdate(deltaTime);
		}

		/// <summary>The battle runs in game time (Time.deltaTime): stopped while paused, slowed after a boss falls.</summary>
		public void Update(float deltaTime)
		{
			if (paused)
			{
				// The boss's slow motion ends in real time (Ctrl_Battle) and sets the scale back to 1.
				Time.timeScale = 0;
				return;
			}
			deltaTime = Time.deltaTime;
			info.gametime += deltaTime;
			for (int i = 0; i < bgos.Count; i++) bgos[i].Update(deltaTime);
			bgos.RemoveAll(b => b.canremove);
			monsters.RemoveAll(m => m.bgo == null || m.bgo.canremove);
			FScene.follow(player.go);
			map.Update(deltaTime, FScene.v3);
			float r = 50f + player.property.C_Scale;
			BattleItemManager.absorbItem(player.go.transform.position, r * r);
			BattleHitEffect.Update(deltaTime);
		}

		public void destroy()
		{
			foreach (BGO b in bgos.ToArray()) b.destroy();
			bgos.Clear();
			monsters.Clear();
			map.destroy();
			BattleItemManager.destroy();
			BattleHitEffect.destroy();
			GData.yaogan = Vector2.zero;
		}

		/// <summary>
		/// Stops (game time and the joystick) or resumes the battle; the screens over it run in real
		/// time.
		/// </summary>
		public void pauseGame(bool pause)
		{
			paused = pause;
			Time.timeScale = pause ? 0 : 1;
			Ctrl_Yaogan.pause = pause;
			if (pause) GData.yaogan = Vector2.zero;
		}

		/// <summary>
		/// A monster of factory row f at (x, y) from the camera, on monster layer 16 + layer, facing
		/// angle (radians); its row's MoveType picks BC_MonsterMove&lt;MoveType&gt;.
		/// </summary>
		public void createMonster(Table_MonsterFactory f, float x, float y, int layer, float angle)
		{
			Table_Monster t = TableData.getTableData(TableNames.Table_Monster, f.Monster) as Table_Monster;
			if (t == null) return;
			GameObject go = scene("ysmonster", t.Role, FScene.v3.x + x, FScene.v3.y + y);
			float s = (f.MonsterScale > 0 ? f.MonsterScale : t.MonsterScale > 0 ? t.MonsterScale : 100) * 0.01f;
			go.transform.localScale = new Vector3(s, s, 1f);
			go.layer = 16 + layer;
			BGO bgo = add(BGO.Type_Monster);
			BC_Monster m = bgo.addCom<BC_Monster>();
			m.table = t;
			m.property = BattleMonsterProperty.create(t, f);
			m.mconfig = go.GetComponent<MonsterConfig>();
			m.angle = angle;
			m.initGO(go);
			m.AtkSize = m.mconfig.Size * s * m.mconfig.Size * s;
			m.eventlist = events(t.EventList);
			BC_MonsterMove move = addCom(bgo, "BC_MonsterMove" + t.MoveType) as BC_MonsterMove;
			if (move != null) move.format(m);
			if (m.property.MLv > 0) info.boss = m;
			monsters.Add(m);
			m.createTriggerEvent();
		}

		/// <summary>
		/// A dropped item of row id at (x, y). Gold (101001) is worth gold, or V1 by the hero's
		/// AddGold when gold is 0; equipment (101002) carries equip.
		/// </summary>
		public void createItem(float x, float y, int id, SData_Equip equip, int gold)
		{
			Table_Item t = TableData.getTableData(TableNames.Table_Item, id) as Table_Item;
			if (t == null) return;
			BGO bgo = add(BGO.Type_Item);
			BC_Item item = bgo.addCom<BC_Item>();
			item.table = t;
			item.equip = equip;
			item.gold = gold > 0 ? gold : (int)(t.V1 * player.property.AddGold * 0.01f);
			item.protectTime = 0.5f;
			item.initGO(scene("ysitem", t.Icon, x, y));
			BattleItemManager.addItem(item);
			if (t.Type == 102 || equip != null) bgo.addCom<BC_ItemMoveDef>().item = item;
			else bgo.addCom<BC_ItemMove>().item = item;
			if (t.AutoPick > 0) bgo.addCom<BC_ItemAutoGet>().item = item;
			if (t.DJS > 0) bgo.addCom<BC_ItemDJS>().item = item;
			if (t.RemoveType == 2) bgo.addCom<BC_ItemFlicker>().item = item;
			if (t.Arrow > 0)
			{
				BC_ItemInstruct arrow = bgo.addCom<BC_ItemInstruct>();
				arrow.item = item;
				arrow.go = Res.getGameObject("ysitem", "ItemArrow");
				arrow.go.transform.SetParent(item.go.transform);
			}
			foreach (BCom c in bgo.comlist)
			{
				if (c is BC_ItemMove mv) mv.formatCom();
				else if (c is BC_ItemMoveDef md) md.formatCom();
				else if (c is BC_ItemFlicker fl) fl.formatCom();
			}
		}

		/// <summary>A hero skill of the row (BC_PlayerSkill_&lt;CodeType&gt;) fired from the hero at the nearest monster.</summary>
		public BC_PlayerSkill createPlayerSkill_1(Table_Skill1 t, BC_Player p)
		{
			return createSkill(p.bgo, t, p, 0, 3);
		}

		/// <summary>A skill fired from a fixed point.</summary>
		public BC_PlayerSkill createPlayerSkill_2(Table_Skill1 t, BC_Player p, Vector2 pos)
		{
			return createSkill(p.bgo, t, p, 1, 3, pos);
		}

		/// <summary>A skill fired from a bullet, the way it flies.</summary>
		public BC_PlayerSkill createPlayerSkill_3(Table_Skill1 t, BC_Player p, BC_Bullet b)
		{
			return createSkill(p.bgo, t, p, 2, 7, Vector2.zero, b);
		}

		BC_PlayerSkill createSkill(BGO bgo, Table_Skill1 t, BC_Player p, int positionType, int targetType, Vector2 pos = default(Vector2), BC_Bullet b = null, BC_PlayerShadow shadow = null)
		{
			BC_PlayerSkill s = addCom(bgo, "BC_PlayerSkill_" + t.CodeType) as BC_PlayerSkill;
			if (s == null) return null;
			s.player = p;
			s.table = t;
			s.property = p.getSkillIncrease(t);
			s.positionType = positionType;
			s.targetType = targetType;
			s.dazepos = pos;
			s.bullet = b;
			s.shadow = shadow;
			s.init();
			return s;
		}

		/// <summary>
		/// A shadow of the hero left where it stands for V1 ms (1 s when 0); with AddSkill it fires
		/// that skill from there.
		/// </summary>
		public void createPlayerShadow(Table_Skill1 t)
		{
			BGO bgo = add(BGO.Type_PlayerShadow);
			BC_PlayerShadow s = bgo.addCom<BC_PlayerShadow>();
			Vector3 at = player.go.transform.position;
			s.initGO(scene("ysplayer", player.table.Role, at.x, at.y));
			s.setFX(player.fx);
			if (t.V1 > 0) s.time = t.V1 * 0.001f;
			Table_Skill1 add1 = TableData.getTableData(TableNames.Table_Skill1, t.AddSkill) as Table_Skill1;
			if (add1 != null) createSkill(bgo, add1, player, 3, 8, Vector2.zero, null, s);
		}

		/// <summary>
		/// A bullet of Table_Bullet id at (x, y) flying at angle (degrees): the row's Icon is its
		/// prefab, MoveType picks BC_BulletMove&lt;MoveType&gt;, and the skill's Effect picks
		/// BC_BulletEffect&lt;Effect&gt; with the comma separated BData as its parameters.
		/// </summary>
		public void createPlayerBullet(float x, float y, int id, float angle, float bodyangle, Table_Skill1 t, BattleSkillProperty sp)
		{
			Table_Bullet tb = TableData.getTableData(TableNames.Table_Bullet, id) as Table_Bullet;
			if (tb == null) return;
			BGO bgo = add(BGO.Type_PlayerBullet);
			BC_Bullet b = bgo.addCom<BC_Bullet>();
			BattleBulletProperty bp = BattleBulletProperty.createPlayerBullet(t, sp, player.property);
			bp.Rotation = tb.Rotation;
			bp.BData = tb.BData;
			bp.Sound = tb.Sound;
			bp.hitAni = tb.hitAni;
			bp.removeAni = tb.removeAni;
			bp.bpskill = player.getBPSkill(sp.skillID);
			b.property = bp;
			GameObject go = scene("ysbullet", tb.Icon, x, y);
			b.size = (t.BulletScale > 0 ? t.BulletScale : 100) * 0.01f;
			go.transform.localScale = new Vector3(b.size, b.size, 1f);
			b.bc = go.GetComponent<BulletConfig>();
			b.initGO(go);
			b.bodyangle = bodyangle;
			b.setAngle(angle);
			b.eventlist = events(t.EventList);
			BC_BulletMoveBase move = addCom(bgo, "BC_BulletMove" + tb.MoveType) as BC_BulletMoveBase;
			if (move != null)
			{
				move.bullet = b;
				move.format();
			}
			addEffect(bgo, b);
			b.createTriggerEvent();
		}

		void addEffect(BGO bgo, BC_Bullet b)
		{
			string[] p = (b.property.BData ?? "").Split(',');
			Func<int, float> f = i => i < p.Length && p[i] != "" ? float.Parse(p[i]) : 0f;
			Func<int, string> s = i => i < p.Length ? p[i] : "";
			switch (b.property.Effect)
			{
				case 101: bgo.addCom<BC_BulletEffect101>().init(f(0), f(1), f(2), f(3), f(4), Color.white, b); break;
				case 102: bgo.addCom<BC_BulletEffect102>(); break;
				case 103: bgo.addCom<BC_BulletEffect103>().init(f(0), f(1), f(2), f(3), f(4), s(5), b); break;
				case 104: bgo.addCom<BC_BulletEffect104>().init(s(0), b); break;
				case 105: bgo.addCom<BC_BulletEffect105>().init(f(0), f(1), b); break;
				case 106: bgo.addCom<BC_BulletEffect106>().init(s(0), b); break;
				case 107: bgo.addCom<BC_BulletEffect107>().init(f(0), f(1), f(2), f(3), b); break;
				case 108: bgo.addCom<BC_BulletEffect108>().init(s(0), b); break;
				case 109: bgo.addCom<BC_BulletEffect109>().init(f(0), b); break;
			}
		}

		public BC_Monster getMonster(Collider2D c)
		{
			return monsters.Find(m => m.go == c.gameObject);
		}

		public BC_Obstacle getObstacle(Collider2D c)
		{
			return map.getObstacle(c);
		}

		BGO add(int type)
		{
			BGO b = new BGO();
			b.type = type;
			bgos.Add(b);
			return b;
		}

		/// <summary>Adds the component class named (e.g. "BC_MF101") to bgo; null when there is none.</summary>
		static BCom addCom(BGO bgo, string name)
		{
			Type t = Type.GetType("hotfix." + name);
			if (t == null) return null;
			return typeof(BGO).GetMethod("addCom").MakeGenericMethod(t).Invoke(bgo, null) as BCom;
		}

		/// <summary>Prefab name of bag put in the scene at (x, y).</summary>
		static GameObject scene(string bag, string name, float x, float y)
		{
			GameObject go = Res.getGameObject(bag, name);
			go.transform.SetParent(FScene.root.transform);
			go.transform.localPosition = new Vector3(x, y, 0f);
			return go;
		}

		/// <summary>The Table_Event rows of a '|' separated id list.</summary>
		static List<Table_Event> events(string list)
		{
			List<Table_Event> l = new List<Table_Event>();
			if (string.IsNullOrEmpty(list)) return l;
			foreach (string s in list.Split('|'))
			{
				Table_Event e = TableData.getTableData(TableNames.Table_Event, int.Parse(s)) as Table_Event;
				if (e != null) l.Add(e);
			}
			return l;
		}
	}
}
