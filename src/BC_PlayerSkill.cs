/*
 * Player skill components: init turns the table row's millisecond values into a round count, a
 * lifetime and a first delay, and the base Update chooses the normal or max-level row and counts
 * down. Most subclasses fire a round when time reaches zero, reset it from getCD, spend one round
 * and remove themselves from bgo once isInvalid holds. launchBullet picks the spawn point by
 * positionType and getAngle picks the direction by targetType.
 */
using UnityEngine;

namespace hotfix
{
	//cd 单位秒
	public class BC_PlayerSkill : BCom
	{
		public BC_Player player;
		public Table_Skill1 table;
		/// <summary>
		/// Max-level row, used in place of table while the battle player's power flag is on.
		/// </summary>
		public Table_Skill1 power;
		public Table_Skill1 usetable;
		public BattleSkillProperty property;
		public BC_PlayerSkill child;
		public int targetType = 1;
		public int positionType = 0;
		public float time = 0f;
		/// <summary>
		/// Firing rounds left; isInvalid trips once this goes below zero.
		/// </summary>
		public int fscount = 1000;
		public float ctime = 1000f;
		public Vector2 dazepos;
		public BC_Bullet bullet;
		public BC_PlayerShadow shadow;
		/// <summary>
		/// Bullets launched so far; targetType 1 uses it to aim every V6-th bullet.
		/// </summary>
		protected int usebulletcount = 0;

		public void skillLvUp (Table_Skill1 skill) {
			// Only the row changes: fscount, ctime and time keep the values init derived earlier.
			// A companion child is levelled to the AddSkill row.
			table = skill;
			if (child != null && table.AddSkill > 0) {
				Table_Skill1 tworole_skill = TableData.getTableData("2ea92115ce8aa874eb6374a5f62c5b48", table.AddSkill) as Table_Skill1;
				if (tworole_skill != null) {
					child.skillLvUp(tworole_skill);
				}
			}
		}
		
		public virtual void init () {
			fscount = table.Count;
			// Count 0 means unlimited rounds and CTime 0 unlimited lifetime; CTime 5000 gives 5
			// seconds, and F_Gap sets the delay before the first round.
			if (fscount == 0) fscount = System.Int32.MaxValue;
			ctime = table.CTime * 0.001f;
			if (ctime == 0) ctime = float.MaxValue;
			time = table.F_Gap * 0.001f;
			int skilllv = table.SkillType * 100 + table.MaxLv;
			power = TableData.getTableData("2ea92115ce8aa874eb6374a5f62c5b48", skilllv) as Table_Skill1;
			usetable = table;
			TriggerEvent(1);
		}
		
		public override void Update (float deltaTime)
		{
			// Reads the power flag from BattleManager's player, not from the player field.
			if (BattleManager.instance.player.power && power != null) {
				usetable = power;
			} else {
				usetable = table;
			}
			ctime -= deltaTime;
			time -= deltaTime;
		}
		
		protected float getCD () {
			float cd = 1f;
			// The cooldown also covers the burst, adding one B_Gap per extra bullet; CDScale
			// percent is fixed and the rest is divided by (100 + speed) / 100. CD 1000, B_Gap 100,
			// 3 bullets, CDScale 50 and speed 100 give 600 + 300 = 900 ms, returned as 0.9 s.
			float gg = usetable.CD + usetable.B_Gap * getBulletCount () - usetable.B_Gap;
			if (usetable.AtkType == 1) {
				cd = gg * usetable.CDScale / 100f + gg * (100 - usetable.CDScale)/(100f + player.property.ADSpeed);
			} else {
				cd = gg * usetable.CDScale / 100f + gg * (100 - usetable.CDScale)/(100f + player.property.APSpeed);
			}
			return cd * 0.001f;
		}
		
		protected float GetGap () {
			float cd = 1f;
			if (usetable.AtkType == 1) {
				cd = usetable.B_Gap * usetable.CDScale / 100 + usetable.B_Gap * (100 - usetable.CDScale)/(100f + player.property.ADSpeed);
			} else {
				cd = usetable.B_Gap * usetable.CDScale / 100 + usetable.B_Gap * (100 - usetable.CDScale)/(100f + player.property.APSpeed);
			}
			return cd * 0.001f;
		}
		
		//获取子弹数
		protected int getBulletCount () {
			// Table bullets plus the player's bonus, plus Arms_Count for ArmsType 2, capped at
			// MaxB_Count and never below 1: 2 + 1 + 1 with cap 3 gives 3.
			int count = usetable.B_Count + player.property.B_Count;
			if (usetable.ArmsType == 2) count += player.property.Arms_Count;
			if (count > usetable.MaxB_Count) count = usetable.MaxB_Count;
			if (count < 1) count = 1;
			return count;
		}
		
		//发射子弹
		//angle子弹飞行角度 bodyangle子弹初始角度 pos中心距离
		protected void launchBullet (float angle, float bodyangle = 0f, float pos = 0f) {
			// Does nothing once invalid, so the round that drives fscount to -1 fires no bullets.
			if (isInvalid()) return;
			usebulletcount ++;
			float x = 0f;
			float y = 0f;
			// positionType 0 fires from the player, 1 from dazepos, 2 from bullet and 3 from
			// shadow; any other value fires from the origin.
			if (positionType == 0) {
				x = player.go.transform.localPosition.x;
				y = player.go.transform.localPosition.y;
			} else if (positionType == 1) {
				x = dazepos.x;
				y = dazepos.y;
			} else if (positionType == 2) {
				x = bullet.go.transform.localPosition.x;
				y = bullet.go.transform.localPosition.y;
			} else if (positionType == 3) {
				x = shadow.go.transform.localPosition.x;
				y = shadow.go.transform.localPosition.y;
			}
			// pos pushes the spawn point along the angle, which is converted from degrees: angle
			// 90 with pos 2 adds 2 to y.
			if (pos > 0f) {
				float a = angle * 0.017453292f;
				x += Mathf.Cos(a) * pos;
				y += Mathf.Sin(a) * pos;
			}
			BattleManager.instance.createPlayerBullet(x, y, usetable.Bullet, angle, bodyangle, usetable, property);
			if (!string.IsNullOrEmpty(usetable.Sound))
				FSound.playFrameSound("sound", usetable.Sound);
		}

		//获取角度
		protected float getAngle () {
			float angle = 0f;
			BC_Monster monster = null;
			float x = 0f;
			float y = 0f;
			if (positionType == 0) {
				x = player.go.transform.localPosition.x;
				y = player.go.transform.localPosition.y;
			} else if (positionType == 1) {
				x = dazepos.x;
				y = dazepos.y;
			} else if (positionType == 2) {
				x = bullet.go.transform.localPosition.x;
				y = bullet.go.transform.localPosition.y;
			} else if (positionType == 3) {
				x = shadow.go.transform.localPosition.x;
				y = shadow.go.transform.localPosition.y;
			}
			// 180 - SignedAngle(origin - monster, right) is the direction from origin to monster,
			// counterclockwise from +x, so a monster straight right gives 0; with no target the
			// angle stays 0.
			switch (targetType) {
				case 1: //随机
					angle = BattleRandom.random () * 360f;
				// A random monster is aimed at whenever usebulletcount is a multiple of V6,
				// including 0.
				if (usetable.V6 > 0 && usebulletcount % (int)usetable.V6 == 0 && BattleManager.instance.monsters.Count > 0) {
						monster = BattleManager.instance.monsters[BattleRandom.randomCount(BattleManager.instance.monsters.Count)];
						Vector2 vector = Vector2.zero;
						vector.x = x - monster.go.transform.position.x;
						vector.y = y - monster.go.transform.position.y;
						angle = 180f - Vector2.SignedAngle(vector, Vector2.right);
					}
				break;
				case 2: //指针方向
					// Equals the ygangle direction plus a full turn; case 4 gives the opposite
					// direction.
					angle = 360f - Vector2.SignedAngle(GData.ygangle, Vector2.right);
				break;
				case 3: //怪物
				float d = 999999f;
				for (int i = 0;i < BattleManager.instance.monsters.Count;i++) {
					if (BattleManager.instance.monsters[i].distance < d) {
						monster = BattleManager.instance.monsters[i];
						d = monster.distance;
					}
				}
				if (monster != null) {
					Vector2 vector = Vector2.zero;
					vector.x = x - monster.go.transform.position.x;
					vector.y = y - monster.go.transform.position.y;
					angle = 180f - Vector2.SignedAngle(vector, Vector2.right);
				}
				break;
				case 4: //方向键
					angle = 180f - Vector2.SignedAngle(GData.ygangle, Vector2.right);
				break;
				case 5: //随机（随角色左右）
				// BV3 and BV4 bound the spread around 90 degrees and swap with facing, so the
				// spread mirrors.
				float angle1 = usetable.BV3;
				float angle2 = usetable.BV4;
				if (player.fx > 0) {
					angle1 = usetable.BV4;
					angle2 = usetable.BV3;
				}
				angle = 90 + BattleRandom.randomQJ(-angle2, angle1);
				break;
				case 6: //角色方向
					if (player.fx > 0) angle = 0f;
					else angle = 180f;
				break;
				case 7: //跟随子弹
					if (bullet != null) {
						angle = bullet.getAngle();
					}
				break;
				case 8: //跟随影子
					if (shadow != null) {
						angle = shadow.getAngle();
					}
				break;
				case 9: //随机玩家周围怪物
				if (BattleManager.instance.monsters.Count > 0) {
						monster = BattleManager.instance.monsters[BattleRandom.randomCount(BattleManager.instance.monsters.Count)];
						Vector2 vector = Vector2.zero;
						vector.x = x - monster.go.transform.position.x;
						vector.y = y - monster.go.transform.position.y;
						angle = 180f - Vector2.SignedAngle(vector, Vector2.right);
					}
				break;
				case 10: //跟随子弹初始角度
				if (bullet != null) {
					angle = bullet.getGOAngle();
				}
				break;
			}
			return angle;
		}

		//无效
		public bool isInvalid () {
			// With Count 3, the fourth decrement reaches -1, so three rounds fire.
			if (fscount < 0) return true;
			else if (ctime < 0f) return true;
			else return false;
		}
		
		//触发事件
		public void TriggerEvent (int type) {
			if (!string.IsNullOrEmpty(table.EventList)) {
				// EventList holds '|' separated ids, each of which must parse as an integer;
				// events whose TriggerType equals type run, such as type 1 from init.
				string[] eventlist = table.EventList.Split('|');
				for (int i = 0; i < eventlist.Length;i ++) {
					Table_Event eventtable = TableData.getTableData("a4ecfc70574394990cf17bd83df499f7", System.Convert.ToInt32(eventlist[i])) as Table_Event;
					if (eventtable != null) {
						if (eventtable.TriggerType == type) {
							BattleEvent.SkillEvent(this, eventtable);
						}
					}
				}
			}
		}

		public override void destroy ()
		{
			base.destroy ();
			if (child != null) {
				child.destroy();
				child = null;
			}
			player = null;
			table = null;
			power = null;
			usetable = null;
		}
		
		public void removePlayerskill () {
			bgo.removeCom(this);
		}
	}

	//101 齐射
	public class BC_PlayerSkill_101 : BC_PlayerSkill
	{
		/// <summary>
		/// Each cooldown queues getBulletCount shots, released one per GetGap seconds and starting
		/// the same frame; fstime starts at 999, so nothing fires early.
		/// </summary>
		private int fsbcount = 0;
		private float fsgap = 0.1f;
		private float fsangle = 0f;
		private float fstime = 999f;

		private float bodyangle = 0f;

		public override void Update (float deltaTime)
		{
			base.Update (deltaTime);
			fstime -= deltaTime;
			if (time <= 0) {
				time = getCD();
				fscount--;
				fstime = 0f;
				fsbcount = getBulletCount();
				fsangle = getAngle();
				fsgap = GetGap();
			}
			if (fstime <= 0f) {
				fstime = fsgap;
				if (fsbcount > 0) {
					fsbcount --;
					// V5 re-aims every shot, V1 adds random spread, V4 offsets the spawn point,
					// and bodyangle grows by V2 per shot and is never reset.
					if (usetable.V5 > 0) fsangle = getAngle();
					float angle = fsangle + BattleRandom.randomZF(usetable.V1);
					launchBullet(angle, bodyangle, usetable.V4);
					bodyangle += usetable.V2;
				}
			}
			if (fsbcount <= 0 && isInvalid()) bgo.removeCom(this);
		}
	}
	
	//102 扇形射击
	public class BC_PlayerSkill_102 : BC_PlayerSkill
	{
		public override void Update (float deltaTime)
		{
			base.Update (deltaTime);
			if (time <= 0) {
				time = getCD();
				fscount--;
				int bulletcount = getBulletCount();
				float angle = getAngle();
				for (int i = 0; i < bulletcount; i++) {
					// Bullets fan out symmetrically V1 degrees apart: 3 bullets with V1 15 and aim
					// 90 give 75, 90 and 105.
					float fsangle = angle + (i - (bulletcount - 1) * 0.5f) * usetable.V1;
					launchBullet (fsangle, i * usetable.V2);
				}
			}
			if (isInvalid()) bgo.removeCom(this);
		}
	}
	
	//103 直线射击
	public class BC_PlayerSkill_103 : BC_PlayerSkill
	{
		/// <summary>
		/// One shot is released per gap, turning V1 degrees after each shot and a further V3 after
		/// every V2-th shot.
		/// </summary>
		private int fsbcount = 0;
		private float fsgap = 0.1f;
		private float fsangle = 0f;
		private float fstime = 999f;
		private int alreadycount = 0;
		
		public override void Update (float deltaTime)
		{
			base.Update (deltaTime);
			fstime -= deltaTime;
			if (time <= 0) {
				time = getCD();
				fscount--;
				fstime = 0f;
				alreadycount = 0;
				fsbcount = getBulletCount();
				fsangle = getAngle();
				fsgap = GetGap();
			}
			if (fstime <= 0f) {
				fstime = fsgap;
				if (alreadycount < fsbcount) {
					alreadycount ++;
					launchBullet(fsangle, 0f, usetable.V4);
					fsangle += usetable.V1;
					if (usetable.V2 > 0) {
						if (alreadycount % usetable.V2 == 0f) {
							fsangle += usetable.V3;
						}
					}
				}
			}
			if (isInvalid()) bgo.removeCom(this);
		}
	}
	
	//104 单方向连续射击
	public class BC_PlayerSkill_104 : BC_PlayerSkill
	{
		private int fsbcount = 0;
		private float fsgap = 0.1f;
		private float fsangle = 0f;
		private float fstime = 999f;

		public override void Update (float deltaTime)
		{
			base.Update (deltaTime);
			fstime -= deltaTime;
			if (time <= 0) {
				time = getCD();
				fscount--;
				fstime = 0f;
				fsbcount = getBulletCount();
				fsangle = getAngle();
				fsgap = GetGap();
			}
			if (fstime <= 0f) {
				fstime = fsgap;
				if (fsbcount > 0) {
					fsbcount --;
					if (usetable.V5 > 0) fsangle = getAngle();
					float angle = fsangle + BattleRandom.randomZF(usetable.V1);
					float pos = usetable.V4;
					// Each shot is a row of V2 bullets at distances V4, V4 + V3 and so on;
					// usebulletcount is then wound back so the row counts as one bullet.
					for (int i = 0; i < usetable.V2;i ++) {
						pos = usetable.V4 + i * usetable.V3;
						launchBullet(angle, 0f, pos);
					}
					usebulletcount = usebulletcount - (int)usetable.V2 + 1;
				}
			}
			if (isInvalid()) bgo.removeCom(this);
		}
	}
	
	//105
	public class BC_PlayerSkill_105 : BC_PlayerSkill
	{
		private float distance = 0f;

		public override void Update (float deltaTime)
		{
			base.Update (deltaTime);
			// Spawns a shadow each time the player has walked more than V2 since the last one,
			// until the shot count or lifetime is spent.
			if (!isInvalid() && distance + usetable.V2 < player.movedistance) {
				distance = player.movedistance;
				fscount--;
				BattleManager.instance.createPlayerShadow(usetable);
			}
			if (isInvalid()) bgo.removeCom(this);
		}
	}
	
	//106
	public class BC_PlayerSkill_106 : BC_PlayerSkill
	{
		public override void Update (float deltaTime)
		{
			// Fires once on the first Update and removes itself; base.Update is skipped, so
			// usetable stays the row set by init.
			if (fscount > 0) {
				fscount = 0;
				launchBullet(0f, 0f, 0f);
				bgo.removeCom(this);
			}
		}
	}
	
	//107
	public class BC_PlayerSkill_107 : BC_PlayerSkill
	{
		public override void Update (float deltaTime)
		{
			if (fscount > 0) {
				fscount = 0;
				launchBullet(0f, 0f, 0f);
				bgo.removeCom(this);
			}
		}
	}

	//108
	public class BC_PlayerSkill_108 : BC_PlayerSkill
	{
		public override void Update (float deltaTime)
		{
			if (fscount > 0) {
				fscount = 0;
				BattleItemManager.openabsorbAll();
				launchBullet(0f, 0f, 0f);
				bgo.removeCom(this);
			}
		}
	}
}
