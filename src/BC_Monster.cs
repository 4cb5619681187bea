/*
 * Runs one battle monster: each frame Update tracks the squared distance to the player and counts
 * down hit protection, knockback, red flash and death timers. It also plays scheduled boss speech,
 * checks lifetime removal and makes contact attacks. Bullets call bulletHit, which rolls hit,
 * parry, crit, push, impale and buff, applies damage and calls dead when HP reaches zero. The
 * field invalid carries the lifecycle: 0 active, 2 dying after dead, 1 once remove has run, and
 * any nonzero value stops hits, attacks and lifetime checks. initGO must run before Update,
 * because it caches the rigidbody, animator and body offset and parses the speech schedule.
 * Movement components in this document read rb2D, ispush, daze and distance, and call setFX and
 * setZ.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace hotfix
{
    /// <summary>
    /// 怪物
    /// </summary>
    public class BC_Monster : BC_DO
    {
        /// <summary>显示性质</summary>
        public BattleMonsterProperty property;
        /// <summary>显示表格</summary>
        public Table_Monster table;
        /// <summary>配置文件</summary>
        public MonsterConfig mconfig;

        /// <summary>事件组</summary>
        public List<Table_Event> eventlist = new List<Table_Event>();

        /// <summary>计时器</summary>
        public float time = 0;
        /// <summary>距离平方</summary>
        public float distance = 999999;

        /// <summary>
        /// Player minus monster offsets, used only as scratch for the squared distance in Update.
        /// </summary>
        private float px = 0;
        private float py = 0;
        /// <summary>怪物攻击距离（一定要加入monstertable）</summary>
        public float AtkSize = 999;
        /// <summary>是否无效化</summary>
        public int invalid = 0;
        /// <summary>死亡计时器</summary>
        protected float deadtime = 1;

        /// <summary>
        /// Seconds left on the current knockback; when it runs out, Update zeroes rb2D.velocity and
        /// clears ispush, and until then the movers return early instead of steering.
        /// </summary>
        public float pushtime = 0.2f;
        public bool ispush = false;

        /// <summary>
        /// While true, attack and every mover return early; nothing in this class changes it.
        /// </summary>
        public bool daze = false;

        //角度
        public float angle = 0;

        //飞行视角z轴偏移量
        public float feipos = 0;

        /// <summary>记录击中子弹</summary>
        private List<HitProtection> hits = new List<HitProtection>();

        /// <summary>180度转向用</summary>
        private float fx = 1;

        /// <summary>body的偏移坐标</summary>
        public Vector3 bodypos = Vector3.zero;
        //body的scale
        public Vector3 bodyscale = Vector3.one;

        /// <summary>怪物身体</summary>
        public GameObject body { get; set; }
        /// <summary>怪物图标</summary>
        public GameObject icon { get; set; }
        /// <summary>控制坐标而设置的变量</summary>
        public Vector3 position = Vector3.zero;
        /// <summary>显示Boss说话的高度</summary>
        float bossheight = 0;
        /// <summary>boss说话物件</summary>
        private Ctrl_BossSay say;
        /// <summary>boss说话表</summary>
        List<BossSayData> syadatalist = new List<BossSayData>();


        /// <summary>红色时间</summary>
        float hongtime = 0;

        /// <summary>角色的坐标</summary>
        private Vector3 playerposition;

        /// <summary>刚体</summary>
        public Rigidbody2D rb2D;
        /// <summary>动画播放器</summary>
        public Animator animator;

        /// <summary>
        /// 创建成功
        /// </summary>
        public override void initGO(GameObject go)
        {
            base.initGO(go);
            position = go.transform.position;

            rb2D = go.GetComponent<Rigidbody2D>();
            // The animator and the hit-flash sprite both come from icon, so icon and body must be
            // assigned before initGO runs.
            animator = icon.GetComponent<Animator>();

            // Cached so that setZ can rewrite only z and keep the body's x and y offset.
            bodypos = body.transform.localPosition;

            SpriteRenderer b = icon.GetComponent<SpriteRenderer>();
            // This material exposes _BeAttack, which bulletHit sets to 1 and Update resets to 0
            // when hongtime runs out; if the load fails, the sprite keeps its own material.
            Material m = Resources.Load<Material>("mat/monsterHitEffect");
            if (m != null) b.material = m;

            // SayData entries are separated by '$', each in the form 'delay|text' with the delay
            // in milliseconds, e.g. '1000|a$3000|b' queues two lines.
            if (table.SayData != "")
            {
                string[] ss = table.SayData.Split('$');
                for (int i = 0; i < ss.Length; i++)
                {
                    syadatalist.Add(new BossSayData(ss[i]));
                }
            }

            // The speech bubble height is the config size times the x scale plus 15, e.g. Size 20
            // at scale 1.5 gives 45.
            bossheight = (mconfig.Size * go.transform.localScale.x) + 15f;
        }

        /// <summary>
        /// 移除
        /// </summary>
        public override void destroy()
        {
            //销毁go
            GameObject.Destroy(go);
        }

        /// <summary>
        /// 更新 
        /// </summary>
        public override void Update(float deltaTime)
        {
            //销毁模式
            time += deltaTime * 1000;

            // time was just advanced in milliseconds, matching table.MaxTime; position is
            // refreshed first because distance, bubble placement and hit text all read it.
            position = go.transform.position;

            playerposition = BattleManager.instance.player.go.transform.position;
            px = playerposition.x - position.x;
            py = playerposition.y - position.y;
            // Squared distance is never rooted, and AtkSize and table.MaxDistance are compared
            // against it as they are, e.g. offsets 3 and 4 give 25.
            distance = (px * px) + (py * py);

            // Runs backwards so that RemoveAt does not skip an entry; once an entry expires, that
            // bullet gid can hit again.
            for (int i = hits.Count - 1; i >= 0; i--)
            {
                hits[i].time -= deltaTime;
                if (hits[i].time <= 0) {
                    hits.RemoveAt(i);
                }
            }

            if (ispush)
            {
                pushtime -= deltaTime;
                if (pushtime <= 0)
                {
                    rb2D.velocity = Vector2.zero;
                    ispush = false;
                }
            }

            // Only dying monsters count down here; dead set deadtime to mconfig.V1, so the death
            // animation plays that long before remove.
            if (invalid == 2)
            {
                deadtime -= deltaTime;
                if (deadtime <= 0)
                {
                    remove();
                }
            }

            // Ends the red flash started by a surviving hit after 0.1 s.
            if (hongtime > 0)
            {
                hongtime -= deltaTime;
                if (hongtime <= 0)
                {
                    icon.GetComponent<SpriteRenderer>().material.SetInt("_BeAttack", 0);
                }
            }

            // The bubble follows the monster each frame; once it can be removed or has become a
            // death line, the reference is dropped and the next line creates a new bubble.
            if (say != null)
            {
                if (say.canremove || say.deadsay)
                {
                    say = null;
                }
                else
                {
                    // Bubble position is taken relative to FScene.v3, the same conversion used for
                    // hit text.
                    say.pos.x = position.x - FScene.v3.x;
                    say.pos.y = position.y - FScene.v3.y + bossheight;
                }
            }

            if (syadatalist.Count > 0)
            {
                // Every delay counts down together and only the head is checked, so each delay is
                // measured from spawn, not from the previous line, and at most one line plays per
                // frame.
                for (int i = 0; i < syadatalist.Count; i++)
                {
                    syadatalist[i].time -= deltaTime;
                }

                if (syadatalist[0].time <= 0)
                {
                    if (say != null)
                    {
                        // An existing bubble is reused instead of stacking a second one.
                        say.setData(syadatalist[0].saydata);
                    }
                    else
                    {
                        say = BattleManager.instance.ctrlbattle.addBossSay(position.x - FScene.v3.x, position.y - FScene.v3.y + bossheight, syadatalist[0].saydata);
                    }
                    syadatalist.RemoveAt(0);
                }
            }

            //删除判断
            bulletRemove();
            //攻击
            attack();
        }

        /// <summary>
        /// 设置z轴
        /// </summary>
        public void setZ()
        {
            // Depth follows height, z = (y - FScene.v3.y) * 0.01 + feipos, e.g. y 250 with v3.y 50
            // gives 2 plus feipos; only the body child moves, not the root.
            bodypos.z = go.transform.position.y - FScene.v3.y;
            bodypos.z *= 0.01f;

            bodypos.z += feipos;

            body.transform.localPosition = bodypos;
        }

        /// <summary>
        /// 子弹击中
        /// 
        /// type
        /// 0 无效化
        /// 1 击中保护中
        /// 2 有效击中
        /// </summary>
        public HitData bulletHit(BC_Bullet bullet)
        {
            // The checks run in order: invalid, then per-bullet protection, then the hit roll.
            // Parry is rolled before crit and blocks it, while push, impale and buff roll
            // independently.
            HitData rd = new HitData();

            //坐标
            position = go.transform.position;
            //判断无效化
            if (invalid != 0)
            {
                //无效化
                rd.type = 0;
                return rd;
            }

            //判断击中保护
            for (int i = 0; i < hits.Count; i++)
            {
                // A bullet gid deals damage at most once per protection window, even when it
                // overlaps for several frames.
                if (hits[i].gid == bullet.gid)
                {
                    rd.type = 1;
                    return rd;
                }
            }

            //命中率判断
            float per = bullet.property.Hit - property.Dodge;
            // The hit succeeds when a random100 roll is below attacker Hit minus defender Dodge,
            // e.g. 90 - 20 gives 70.
            if (BattleRandom.random100() < per)
            {
                //命中成功
                rd.hit = true;
            }
            else
            {
                //记录击中保护
                hits.Add(new HitProtection(bullet.gid, bullet.property.AtkGap * 0.001f));

                //显示miss
                BattleManager.instance.ctrlbattle.addHPText(position.x - FScene.v3.x, position.y - FScene.v3.y, rd, 0);
                // A miss still records protection, so the same bullet is not re-rolled every
                // frame, and it returns before type becomes 2.
                return rd;
            }

            rd.type = 2;
            //格挡判断
            per = property.Parry - bullet.property.AddBlock;
            // Parry chance is the monster's Parry reduced by the bullet's AddBlock.
            if (BattleRandom.random100() < per)
            {
                rd.parry = true;
            }
            //暴击判断
            if (!rd.parry)
            {
                per = bullet.property.Crit - property.Crit;
                if (BattleRandom.random100() < per)
                {
                    rd.crit = true;
                }
            }
            //击退
            per = bullet.property.PushPro - property.PushPro;
            if (BattleRandom.random100() < per)
            {
                rd.pushpro = true;
                // Push strength shrinks with the monster's Push resistance: bullet Push 5 against
                // Push 40 gives 5 * 60 * 0.2 = 60. Resistance above 100 would make it negative, so
                // it is clamped to 0.
                rd.push = bullet.property.Push * (100f - property.Push) * 0.2f;
                if (rd.push < 0) rd.push = 0;
            }
            //穿透
            per = bullet.property.Impale - property.Impale;
            if (BattleRandom.random100() < per)
            {
                rd.impale = true;
            }
            //BUFF
            per = bullet.property.Spirit + bullet.property.BuffPro - property.BuffResist;
            if (BattleRandom.random100() < per)
            {
                rd.addbuff = true;
                // Buff duration scale, e.g. BuffTime 25 gives 0.75.
                rd.bufftime = (100f - property.BuffTime) * 0.01f;
            }


            //HP
            rd.hp = (bullet.property.Atk + BattleRandom.randomZF(bullet.property.AtkOffset)) * bullet.property.AtkScale;
            //暴击计算
            if (rd.crit)
            {
                // The crit multiplier is the CritValue difference read as a percentage: 150 - 0
                // gives x1.5, while a difference under 100 lowers damage.
                per = bullet.property.CritValue - property.CritValue;
                rd.hp *= (per * 0.01f);
            }
            //格挡计算
            if (rd.parry)
            {
                // A parried hit deals half damage, applied after the crit step, which parry has
                // already skipped.
                rd.hp *= 0.5f;
            }
            //根据属性计算伤害
            per = 1;
            // Damage is scaled by the monster's percentage for the bullet's element; an element
            // outside these cases leaves per at 1.
            switch (bullet.property.Element)
            {
                case Element.Save: per = property.Element0 * 0.01f; break;
                case Element.Metal: per = property.Element1 * 0.01f; break;
                case Element.Wood: per = property.Element2 * 0.01f; break;
                case Element.Water: per = property.Element3 * 0.01f; break;
                case Element.Fire: per = property.Element4 * 0.01f; break;
                case Element.Earth: per = property.Element5 * 0.01f; break;
            }
            rd.hp *= per;

            int et = 0;
            // et marks a favourable element for the damage text, e.g. Element4 of 150 against Fire
            // gives a multiplier of 1.5 and et 1.
            if (per > 1) et = 1;//克制

            //扣血成功
            property.HP -= rd.hp;
            //显示伤害
            if(rd.hp>0) BattleManager.instance.ctrlbattle.addHPText(position.x - FScene.v3.x, position.y - FScene.v3.y, rd, et);

            // The hit animation plays even when damage rounds to zero or below.
            if (!string.IsNullOrEmpty(bullet.property.hitAni))
            {
                BattleHitEffect.AddHitEffect(bullet.property.hitAni, position.x, position.y);
            }

            // On a kill, the monster is knocked away from the bullet at speed 100, and pushtime
            // uses the same mconfig.V1 that dead gives deadtime.
            if (property.HP <= 0)
            {
                //计算击飞
                Vector2 xd = Vector2.zero;
                xd.x = position.x - bullet.go.transform.position.x;
                xd.y = position.y - bullet.go.transform.position.y;
                xd.Normalize();
                xd *= 100f;
                rb2D.velocity = xd;
                ispush = true;
                pushtime = mconfig.V1;
                rd.iskill = true;
                //血量已经为没了，死亡
                dead();
            }
            else
            {
                // A surviving push lasts 0.1 s, after which Update zeroes the velocity.
                if (rd.pushpro)
                {
                    if (rd.push > 0)
                    {
                        Vector2 xd = Vector2.zero;
                        xd.x = position.x - bullet.go.transform.position.x;
                        xd.y = position.y - bullet.go.transform.position.y;
                        xd.Normalize();
                        xd *= rd.push;
                        rb2D.velocity = xd;
                        ispush = true;
                        pushtime = 0.1f;
                    }
                }

                //记录击中保护
                hits.Add(new HitProtection(bullet.gid, bullet.property.AtkGap * 0.001f));
                //监视受伤
                hongtime = 0.1f;
                // Starts the red flash, which Update ends when hongtime expires.
                icon.GetComponent<SpriteRenderer>().material.SetInt("_BeAttack", 1);

                // Event type 3 fires only on hits the monster survives.
                TriggerEvent(3);
            }

            return rd;
        }

        /// <summary>设置翻转</summary>
        public void setFX(float value)
        {
            // Skips when nothing changed, so the scale is written only on a real turn; value 1 or
            // -1 mirrors the body on x.
            if (fx == value) return;
            fx = value;
            bodyscale.x = fx;
            body.transform.localScale = bodyscale;
        }

        /// <summary>
        /// 死亡方法
        /// </summary>
        public void dead()
        {
            // Set first, so bulletHit, attack and bulletRemove stop at once, and the Last loop
            // below skips monsters already at 2.
            invalid = 2;

            TriggerEvent(2);
            //爆出物品
            if (property.Rewards != "")
            {
                // Only a single-entry reward list spawns an item; any other count drops nothing
                // here.
                List<int> l = Formula.getReward(property.Rewards);
                if (l.Count == 1)
                {
                    BattleManager.instance.createItem(go.transform.position.x, go.transform.position.y, l[0], null, 0);
                }
            }
            //是否是boss
            if (property.MLv > 0)
            {
                // A positive MLv marks a boss: kill counter, BattleHttp.killBoss report, cleared
                // boss slot, reward event, death effect on bgo and ctrlbattle.BossDead.
                BattleManager.instance.info.killBoss++;
                //怪物死亡协议
                BattleHttp.killBoss(go.transform.position.x, go.transform.position.y, property.MFID,gid);
                //没有boss了
                BattleManager.instance.info.boss = null;

                Logic_NewPlayerReward.changeEvent(1, new List<int>() { table.ID });

                //创建boss动画效果
                BC_MonsterDeadEffect bmdf= bgo.addCom<BC_MonsterDeadEffect>();
                // format needs this monster to copy its position and scale.
                bmdf.format(this);

                BattleManager.instance.ctrlbattle.BossDead();
            }

            //销毁碰撞区
            Collider2D c2d = go.GetComponent<Collider2D>();
            if (c2d != null)
            {
                // The collider is turned off so contacts stop while the body stays for deadtime.
                c2d.enabled = false;
            }

            //播放死亡动画
            animator.Play("dead");

            //销毁go
            deadtime = mconfig.V1;



            BattleManager.instance.info.killCount++;

            // A monster with Last above 0 ends the battle as a win and calls dead on every other
            // live monster.
            if (property.Last > 0)
            {
                BattleManager.instance.info.win = true;
                BattleManager.instance.player.gamewin();
                BattleManager.instance.player.bgo.addCom<BC_PlayerWin>();
                BattleManager.instance.info.boss = null;
                MsgManager.WarnBattle(true, 15.9f);
                for (int i = 0; i < BattleManager.instance.monsters.Count; i++)
                {
                    // Skips itself, to avoid recursing into its own death, and those already dying or
                    // removed.
                    if (BattleManager.instance.monsters[i] == this || BattleManager.instance.monsters[i].invalid == 1 || BattleManager.instance.monsters[i].invalid == 2) continue;
                    BattleManager.instance.monsters[i].dead();
                }
            }

            // The death line is marked deadsay and released, so this monster no longer repositions
            // it.
            if (table.DeadSay != "")
            {
                if (say != null)
                {
                    say.setData(table.DeadSay);
                }
                else
                {
                    say = BattleManager.instance.ctrlbattle.addBossSay(position.x - FScene.v3.x, position.y - FScene.v3.y + bossheight, table.DeadSay);
                }
                say.deadsay = true;
                say = null;
            }
        }

        /// <summary>
        /// 在battlemanager移除怪物
        /// </summary>
        private void remove()
        {
            // invalid 1 marks the monster as removed; event type 0 fires before bgo.destroy.
            invalid = 1;
            TriggerEvent(0);
            bgo.destroy();
        }

        #region BULLETREMOVE
        /// <summary>
        /// 子弹删除判断
        /// </summary>
        private void bulletRemove()
        {
            // Skipped once invalid is nonzero, so dying, removed or dormant monsters are not
            // removed again.
            if (invalid != 0) return;
            //子弹删除模式
            switch (table.RemoveType)
            {
                // Type 1 needs both the age in milliseconds and the squared distance past their
                // limits, e.g. MaxTime 5000 is five seconds.
                case 1://时间距离判断
                    if (time >= table.MaxTime && distance >= table.MaxDistance) {
                        remove();
                    }
                    break;
                case 2://时间判断
                    if (time >= table.MaxTime) {
                        remove();
                    }
                    break;
                // Type 3 goes through dead, so rewards, events and the death animation happen,
                // unlike types 1 and 2; any other type never removes.
                case 3://时间血量判断
                    if (time >= table.MaxTime) {
                        dead();
                    }
                    break;
            }
        }
        #endregion

        #region EVENT
        //戠发单次事件
        public void createTriggerEvent()
        {
            // Type 1 events fire only through this public method.
            TriggerEvent(1);
        }

        /// <summary>
        /// 触发事件
        /// </summary>
        private void TriggerEvent(int type)
        {
            // Event type codes used in this class: 0 remove, 1 createTriggerEvent, 2 dead, 3
            // surviving hit.
            if (eventlist.Count > 0)
            {
                List<Table_Event> l = getTriggerEventList(type);
                for (int j = 0; j < l.Count; j++) {
                    BattleEvent.MonsterEvent(this, l[j]);
                }
            }
        }

        /// <summary>
        /// 获取触发类型列表
        /// </summary>
        private List<Table_Event> getTriggerEventList(int type) {
            // Each event whose TriggerType matches is kept when a random100 roll is below its
            // Percentage, so every call rolls each event again.
            List<Table_Event>list= new List<Table_Event>();
            for (int i = 0; i < eventlist.Count; i++)
            {
                if (eventlist[i].TriggerType == type)
                {
                    if(BattleRandom.random100()< eventlist[i].Percentage)list.Add(eventlist[i]);
                }
            }
            return list;
        }
        #endregion

        //怪物攻击
        private void attack()
        {
            //判断状态
            if (invalid != 0) return;
            // While the squared distance is within AtkSize, player.monsterHit is called every
            // frame.
            if (daze) return;

            //距离判断
            if (distance <= AtkSize)
            {
                //判断玩家角色无敌判断
                BattleManager.instance.player.monsterHit(this);
            }
        }
    }

    /// <summary>
    /// Boss说话描叙
    /// </summary>
    class BossSayData
    {
        /// <summary>
        /// Seconds until this line plays; BC_Monster.Update counts it down.
        /// </summary>
        public float time;
        /// <summary>
        /// 说话类型
        /// 1   文本  数据
        /// 2   音效  文件
        /// 3   特效  文件
        /// 4   文本音效
        /// 5   文本特效
        /// 6   音效特效
        /// 7   文本音效特效
        /// 8 消除
        /// 9 消除怪物
        /// </summary>
        public string saydata;

        /// <summary>
        /// Parses 'delay|text' and turns milliseconds into seconds, e.g. '2500|hello' gives 2.5.
        /// Parts after a second '|' are dropped, and a missing '|' or a bad number throws.
        /// </summary>
        public BossSayData(string data)
        {
            string[] ss = data.Split('|');
            this.time = float.Parse(ss[0])*0.001f;
            saydata = ss[1];
        }
    }
}
