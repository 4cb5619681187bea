/*
 * Runs the player character's battle state. It holds the stat blocks, the owned skills and a list
 * of per-monster hit cooldowns. Update counts down the immunity, death-protection, effect,
 * red-flash, regeneration and death-report timers. monsterHit turns a monster contact into damage,
 * death protection or death, while getItem and AddSkill/AddSkillList change stats or create and
 * level skill components through BattleManager. body must be assigned before initGO, which reads
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace hotfix
{
	public class BC_Player : BC_DO
	{
		public GameObject body {get;set;}
		public List<BattlePlayerSkill> skilllist = new List<BattlePlayerSkill>();
		/// <summary>
		/// Active hit cooldowns, one per monster gid that hit recently; while an entry lives, that
		/// monster's contacts return type 1 and deal no damage.
		/// </summary>
		private List<HitProtection> hits = new List<HitProtection>();
		public BattlePlayerProperty property;
		public BattlePlayerProperty equipproperty;
		public Table_Player table;
		public List<SData_SkillEnhance> skillZQList;
		public ItemSkillLvUp itemskill = new ItemSkillLvUp();
		public float immunityTime = 0f;
		public float deadProtect = 0f; //死亡保护
		public float deadcd = 0f;
		public bool isdead = false;
		public int deadCount = 0;
		public Rigidbody2D rb2D;
		public Animator animator;
		public int usestate = 0;
		public float fx = 1f;
		private GameObject wudigo;
		private GameObject superskilleffect;
		private float superskilleffecttime;
		private SpriteRenderer sr;
		private float hongtime=0f; //扣血后的变红时间
		private Material defMaterial; //默认材质
		private Material hitMaterial; //受伤时材质
		public float movedistance = 0f; //移动的距离
		public float hprecovertime = 30f; //生命恢复时间
		public bool power = false;
		private int hitcount = 0; //仁战臂甲使用
		public Vector3 bodypos = Vector3.zero;
		public Vector3 bodyscale = Vector3.one;

		public override void initGO (GameObject go)
		{
			base.initGO (go);
			rb2D = go.GetComponent<Rigidbody2D>();
			// body must already be set, since the animator, position and sprite renderer are all
			// read from it here.
			animator = body.GetComponent<Animator>();
			bodypos = body.transform.localPosition;
			sr = body.GetComponent<SpriteRenderer> ();
			// The default material is kept so dead() can switch back to it; while alive the
			// hit-effect material is used if it loads.
			defMaterial = sr.material;
			hitMaterial = Resources.Load<Material>("mat/playerHitEffect");
			if (hitMaterial != null)
				sr.material = hitMaterial;
		}

		public override void destroy ()
		{
			Object.Destroy(go);
		}

		public override void Update (float deltaTime)
		{
			immunityTime -= deltaTime;
			deadProtect -= deltaTime;
			if (wudigo != null && immunityTime < 0f) {
				Object.Destroy(wudigo);
				wudigo = null;
			}
			//超级技能特效
			if (superskilleffect != null) {
				superskilleffecttime -= deltaTime;
				if (superskilleffecttime < 0f) {
					Object.Destroy(superskilleffect);
					superskilleffect = null;
				}
			}
			for (int i = hits.Count-1; i >= 0; i--) {
				hits[i].time -= deltaTime;
				if (hits[i].time <= 0) {
					hits.RemoveAt(i);
				}
			}
			// Ends the red flash that monsterHit starts for 0.1 seconds by clearing the _BeAttack
			// shader flag.
			if (hongtime > 0) {
				hongtime -= deltaTime;
				if (hongtime <= 0) {
					body.GetComponent<SpriteRenderer>().material.SetInt("_BeAttack", 0);
				}
			}
			hprecovertime -= deltaTime;
			// Regeneration is a flat amount every 30 seconds, clamped at HPMax; the text still
			// shows the full Regeneration value.
			if (hprecovertime <= 0) {
				hprecovertime = 30f;
				if (property.Regeneration > 0) {
					property.HP += property.Regeneration;
					if (property.HP > property.HPMax) property.HP = property.HPMax;
					BattleManager.instance.ctrlbattle.addPlayerHPText(go.transform.position.x - FScene.v3.x, go.transform.position.y - FScene.v3.y, property.Regeneration);
				}
			}
			if (isdead) {
				deadcd -= deltaTime;
				// playerDead is reported 2.5 seconds after death, and deadcd is then parked at
				// 99999 so it does not fire again until dead() resets it.
				if (deadcd <= 0) {
					deadcd = 99999f;
					BattleManager.instance.ctrlbattle.playerDead();
				}
			}
		}
		
		public void setZ () {
			// Depth follows screen height: the y offset from FScene.v3 times 0.01, so 200 units
			// above the reference gives z 2.
			bodypos.z = go.transform.position.y - FScene.v3.y;
			bodypos.z *= 0.01f;
			body.transform.localPosition = bodypos;
		}
		
		public void playAction (int state) {
			// State 1 plays "zou" and any other value plays "zl"; nothing plays while dead, so the
			// death clip stays.
			if (isdead) return;
			if (usestate == state) return;
			usestate = state;
			if (state == 1) {
				animator.Play("zou");
			} else {
				animator.Play("zl");
			}
		}
		
		public void setFX (float value) {
			if (fx == value) return;
			fx = value;
			bodyscale.x = fx;
			body.transform.localScale = bodyscale;
		}
		
		//获取技能加成 BattleSkillProperty
		public BattleSkillProperty getSkillIncrease (Table_Skill1 skill) {
			// Builds the bonus from the first enhancement whose Skill_ID equals the skill's
			// SkillType, or returns an empty bonus; skillZQList must not be null.
			BattleSkillProperty bsp;
			SData_SkillEnhance se = null;
			for (int i = 0;i < skillZQList.Count;i++) {
				if (skillZQList[i].Skill_ID == skill.SkillType) {
					se = skillZQList[i];
					break;
				}
			}
			if (se != null) {
				bsp = BattleSkillProperty.create(se);
			} else {
				bsp = new BattleSkillProperty();
			}
			bsp.skillID = skill.SkillType;
			return bsp;
		}
		
		public void getItem (BC_Item item) {
			switch (item.table.Type) {
				case 101: //经验值
					// Gain is V1 times expScale times AddExp percent: V1 10, expScale 1 and AddExp
					// 150 give 15 exp.
					property.Exp+= item.table.V1 * item.expScale * property.AddExp * 0.01f;
					// At most one level per pickup and any excess is dropped; without a Lvup row
					// ExpMax keeps its old value, and every tenth level increments
					// randomSkillCount.
					if (property.ExpMax > 0 && property.Exp >= property.ExpMax) {
						property.Exp = 0f;
						property.Lv ++;
						Table_Lvup lvup = TableData.getTableData("ba39f029ebc2dcce0e1cff79a327991f", property.Lv) as Table_Lvup;
						if (lvup != null) property.ExpMax = lvup.NeedExp;
						if (property.Lv % 10 == 0) BattleManager.instance.info.randomSkillCount ++;
						BattleManager.instance.ctrlbattle.playerLvUp();
					}
				break;
				case 102: //宝箱
					BattleManager.instance.ctrlbattle.playerGetBox(item.table.V1);
				break;
				case 103: //技能道具
					// Uses V2 instead of V1 as the skill id once ItemSkillLvUp has recorded this
					// item.
					int skillid = itemskill.getSkillID(item.table);
					Table_Skill1 skill1 = TableData.getTableData("2ea92115ce8aa874eb6374a5f62c5b48", skillid) as Table_Skill1;
					if (skill1 != null) {
						BattleManager.instance.createPlayerSkill_1(skill1, this);
					}
				break;
				case 104: //鸡腿
					// V1 is a percentage of HPMax, so V1 20 heals a fifth of max HP.
					addDrumstick(item.table.V1 * 0.01f);
				break;
			case 105://加攻击
					// The same increment goes into equipproperty, which changeProperty feeds back
					// into property on each rebuild.
					property.ADScale++;
					property.APScale++;
					equipproperty.ADScale++;
					equipproperty.APScale++;
					BattleManager.instance.ctrlbattle.addAtkLvupText(go.transform.position.x - FScene.v3.x, go.transform.position.y - FScene.v3.y);
					break;
				case 106: //buff
					BattleBuff.playerGetItem(this, (int)item.table.V1, item.table.V2);
				break;
				case 201: //武器
				break;
			}
		}
		
		public BattlePlayerSkill getBPSkill (int id) {
			for (int i = 0; i < skilllist.Count; i++) {
				if (skilllist[i].codetype == id) return skilllist[i];
			}
			return null;
		}
		
		//怪物碰撞
		public HitData monsterHit (BC_Monster monster) {
			// Type 0 means immune or dead, type 1 means the same monster hit within its AtkGap
			// window, and type 2 means a real hit; only type 2 changes HP and flashes red.
			HitData data = new HitData();
			if (immunityTime > 0 || isdead) {
				data.type = 0;
				return data;
			}
			for (int i = 0; i < hits.Count; i++) {
				if (hits[i].gid == monster.gid) {
					data.type = 1;
					return data;
				}
			}
			data.type = 2;
			data.hit = true;
			data.hp = monster.property.Atk - property.DEF;
			// When defense meets or beats attack there is still a chance of 1 damage: Atk 10
			// against DEF 14 at full HP gives 100 / 5 * 1 = 20, compared with random100, and half
			// HP halves it.
			if (data.hp <= 0) {
				float bd = 100f / (property.DEF - monster.property.Atk + 1f) * (property.HP/property.HPMax);
				if (BattleRandom.random100() < bd) {
					data.hp = 1f;
				} else {
					data.hp = 0f;
				}
			}
			// A blow that would kill from 30% of HPMax or more leaves 1 HP and opens a one-second
			// window in which no damage is subtracted.
			if (data.hp >= property.HP && property.HP >= property.HPMax * 0.3f) {
				deadProtect = 1f;
				property.HP = 1f;
			}
			if (deadProtect <= 0)
			{
				property.HP -= data.hp;
			}
			if (property.HP <= 0) {
				BattleManager.instance.info.killMonster = monster.table;
				dead();
			} else {
				hits.Add(new HitProtection(monster.gid, monster.property.AtkGap));
			}
			hongtime = 0.1f;
			body.GetComponent<SpriteRenderer>().material.SetInt("_BeAttack", 1);
			return data;
		}
		
		/// <summary>
		/// Switches back to the default material, plays the death clip and arms deadcd for Update.
		/// </summary>
		private void dead () {
			if (defMaterial != null) sr.material = defMaterial;
			deadCount++;
			isdead = true;
			animator.Play("dead");
			deadcd = 2.5f;
			FSound.playSound("sound", "VS_GameOver_v02-01");
		}
		
		//复活
		public void rebirth (float hpscale) {
			// hpscale is the fraction of HPMax restored, so 0.5 gives half; the immunity effect is
			// destroyed by Update once immunityTime drops below zero.
			if (hitMaterial != null) sr.material = hitMaterial;
			FSound.playSound("sound", "sfx_piano");
			animator.Play("zl");
			usestate = 0;
			isdead = false;
			immunityTime = 6f;
			property.HP = hpscale * property.HPMax;
			wudigo = Res.getGameObject("ysplayer", "wudi");
			wudigo.transform.SetParent(go.transform);
			wudigo.transform.localPosition = Vector3.zero;
			wudigo.transform.localScale = Vector3.one;
		}
		
		public void gamewin () {
			animator.Play("zl");
			usestate = 0;
			isdead = false;
			immunityTime = 15f;
			if (wudigo != null) Object.Destroy(wudigo);
			wudigo = Res.getGameObject("ysplayer", "wudi");
			wudigo.transform.SetParent(go.transform);
			wudigo.transform.localPosition = Vector3.zero;
			wudigo.transform.localScale = Vector3.one;
		}
		
		public void renzhanHit () {
			// Every Arms_xixue-th call heals 5 HP, clamped to HPMax; with 3, the third and sixth
			// calls heal, and nothing counts while it is zero.
			if (property.Arms_xixue > 0) {
				hitcount ++;
				if (hitcount >= property.Arms_xixue) {
					hitcount = 0;
					property.HP += 5f;
					if (property.HP > property.HPMax) property.HP = property.HPMax;
					BattleManager.instance.ctrlbattle.addPlayerHPText(go.transform.position.x - FScene.v3.x, go.transform.position.y - FScene.v3.y, 5f);
				}
			}
		}
		
		//添加技能
		public void AddSkill (SkillPR data) {
			// Type 1 goes to addSkill1, type 2 to addSkill2 and type 3 heals 20% of HPMax; other
			// types do nothing.
			if (data.type == 1) {
				addSkill1(data);
			} else if (data.type == 2) {
				addSkill2(data);
			} else if (data.type == 3) {
				addDrumstick(0.2f);
			}
		}
		
		public void AddSkillList (List<SkillPR> datalist) {
			SkillPR data;
			for (int i = 0; i < datalist.Count; i++) {
				data = datalist[i];
				if (data.type == 1) {
					// The list form passes lvup, so an owned skill moves to the id after its
					// current tid rather than to data.id.
					addSkill1(data, true);
				} else if (data.type == 2) {
					addSkill2(data, true);
				} else if (data.type == 3) {
					addDrumstick(0.2f);
				}
			}
		}
		
		//增加装备技能
		public void addEquipSkill (SData_SkillEnhance se, int mapaddlv = 0) {
			// An owned skill rises by Skill_Lv clipped to maxlv, relying on consecutive ids per
			// level: tid 10105, Skill_Lv 5 and maxlv 8 give 10108. A new skill starts at Skill_Lv
			// plus mapaddlv, capped at 15.
			BattlePlayerSkill bps = null;
			for (int i = 0;i < skilllist.Count;i++) {
				if (skilllist[i].codetype == se.Skill_ID) {
					bps = skilllist[i];
					break;
				}
			}
			if (bps != null) {
				if (bps.lv == bps.maxlv) return;
				int lv = se.Skill_Lv;
				if (lv + bps.lv > bps.maxlv) lv = bps.maxlv - bps.lv;
				int newid = bps.tid + lv;
				Table_Skill1 table = TableData.getTableData("2ea92115ce8aa874eb6374a5f62c5b48", newid) as Table_Skill1;
				if (table != null) {
					bps.lv = table.Lv;
					bps.tid = table.ID;
					bps.showType = 1;
					bps.skill1.skillLvUp(table);
				}
			} else {
				int lv = se.Skill_Lv + mapaddlv;
				if (lv > 15) lv = 15;
				int newid = se.Skill_ID * 100 + lv;
				Table_Skill1 table = TableData.getTableData("2ea92115ce8aa874eb6374a5f62c5b48", newid) as Table_Skill1;
				if (table != null) {
					BC_PlayerSkill skill = BattleManager.instance.createPlayerSkill_1(table, this);
					BattlePlayerSkill bp = BattlePlayerSkill.createZDSkill(table, skill, BattleManager.instance.info.gametime);
					bp.showType = 2;
					skilllist.Add(bp);
				}
			}
		}
		
		//超级技能
		public BattlePlayerSkill SuperSkillLvup (int oldskill, int newskill) {
			// Replaces the skill with codetype oldskill by newskill at the same level: the old
			// component is removed and a new one is created from newskill * 100 + lv if that row
			// exists; returns null if oldskill is not owned.
			BattlePlayerSkill bps = null;
			for (int i = 0;i < skilllist.Count;i++) {
				if (skilllist[i].codetype == oldskill) {
					bps = skilllist[i];
					break;
				}
			}
			if (bps == null) return null;
			if (bps.skill1 != null) bps.skill1.removePlayerskill();
			bps.codetype = newskill;
			bps.tid = newskill * 100 + bps.lv;
			Table_Skill1 table = TableData.getTableData("2ea92115ce8aa874eb6374a5f62c5b48", bps.tid) as Table_Skill1;
			if (table != null) {
				bps.skill1 = BattleManager.instance.createPlayerSkill_1(table, this);
			}
			return bps;
		}
		
		//增加武器词条
		private void addSkill1 (SkillPR data, bool lvup = false) {
			// An owned skill below maxlv takes data.id, or tid + 1 with lvup, and its component is
			// levelled; an unowned one gets a new component.
			BattlePlayerSkill bps = null;
			for (int i = 0;i < skilllist.Count;i++) {
				if (skilllist[i].codetype == data.codetype) {
					bps = skilllist[i];
					break;
				}
			}
			if (bps != null) {
				if (bps.lv == bps.maxlv) return;
				int id = data.id;
				if (lvup) id = bps.tid + 1;
				Table_Skill1 table = TableData.getTableData("2ea92115ce8aa874eb6374a5f62c5b48", id) as Table_Skill1;
				if (table != null) {
					bps.lv = table.Lv;
					bps.tid = table.ID;
					bps.showType = 1;
					bps.skill1.skillLvUp(table);
				}
			} else {
				Table_Skill1 table = TableData.getTableData("2ea92115ce8aa874eb6374a5f62c5b48", data.id) as Table_Skill1;
				if (table != null) {
					BC_PlayerSkill skill = BattleManager.instance.createPlayerSkill_1(table, this);
					skilllist.Add(BattlePlayerSkill.createZDSkill(table, skill, BattleManager.instance.info.gametime));
				}
			}
		}
		
		//增加固定属性
		private void addSkill2 (SkillPR data, bool lvup = false) {
			// Same rules as addSkill1, but it stores a property block and rebuilds property
			// through changeProperty.
			BattlePlayerSkill bps = null;
			for (int i = 0;i < skilllist.Count;i++) {
				if (skilllist[i].codetype == data.codetype) {
					bps = skilllist[i];
					break;
				}
			}
			if (bps != null) {
				if (bps.lv == bps.maxlv) return;
				int id = data.id;
				if (lvup) id = bps.tid + 1;
				Table_Skill2 table = TableData.getTableData("2b02a863ead7fbb7359296ef97815082", id) as Table_Skill2;
				if (table != null) {
					bps.lv = table.Lv;
					bps.tid = table.ID;
					bps.skill2 = BattlePlayerProperty.createToSkill2(table);
					changeProperty();
				}
			} else {
				Table_Skill2 table = TableData.getTableData("2b02a863ead7fbb7359296ef97815082", data.id) as Table_Skill2;
				if (table != null) {
					skilllist.Add(BattlePlayerSkill.createBDSkill(table));
					changeProperty();
				}
			}
		}
		
		//鸡腿加血
		public void addDrumstick (float hppr) {
			// hppr is a fraction of HPMax; the text shows the full amount even when the clamp cut
			// it short.
			float add = property.HPMax * hppr;
			property.HP += add;
			if (property.HP > property.HPMax) property.HP = property.HPMax;
			BattleManager.instance.ctrlbattle.addPlayerHPText(go.transform.position.x - FScene.v3.x, go.transform.position.y - FScene.v3.y, add);
		}
		
		//改变属性
		public void changeProperty () {
			// Sums the blocks of all type 2 skills that have one, adds equipproperty and hands the
			// total to property.playerAdd with the player table.
			BattlePlayerProperty bp = new BattlePlayerProperty();
			for (int i = 0; i < skilllist.Count; i++) {
				if (skilllist[i].type == 2 && skilllist[i].skill2 != null) {
					bp.add(skilllist[i].skill2);
				}
			}
			bp.add(equipproperty);
			property.playerAdd(bp, table);
		}
		
		public void getSuperSkillEffect () {
			superskilleffecttime = 2f;
			if (superskilleffect != null) Object.Destroy(superskilleffect);
			superskilleffect = Res.getGameObject("ysplayer", "RoleEffect");
			superskilleffect.transform.SetParent(go.transform);
			superskilleffect.transform.localPosition = Vector3.zero;
			superskilleffect.transform.localScale = Vector3.one;
		}
	}

	public class ItemSkillLvUp
	{
		private List<int> lvuplist = new List<int>();  //itemid列表
		
		public void LvupItemSkill (int itemid) {
			for (int i = 0;i < lvuplist.Count;i++) {
				if (lvuplist[i] == itemid) return ;
			}
			lvuplist.Add(itemid);
		}
		
		public int getSkillID (Table_Item table) {
			for (int i = 0;i < lvuplist.Count;i++) {
				if (lvuplist[i] == table.ID) return table.V2;
			}
			return table.V1;
		}
	}
}
