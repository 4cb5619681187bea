/*
 * Drives monster movement as components attached to an existing BC_Monster: format stores the
 * monster and calls init, where subclasses parse table.MoveData. The moving variants step the
 * rigidbody in FixedUpdate with MovePosition, going Speed * deltaTime along a unit direction.
 * Update flips the body by the sign of that direction and refreshes depth. Movers stand still
 * while the monster is invalid, pushed or dazed. The variants chase the player, walk a fixed
 * angle, flee when hurt, charge after a wind-up, wait dormant until approached, or die after a set
 * lifetime.
 */
using System;
using UnityEngine;

namespace hotfix
{
    /// <summary>
    /// 怪物移动类  这是虚类
    /// </summary>
    public class BC_MonsterMove : BCom
    {
        public BC_Monster monster;
        /// <summary>
        /// init runs only after monster is set, so subclasses can read monster.table there.
        /// </summary>
        public void format(BC_Monster m)
        {
            monster = m;
            init();
        }

        protected virtual void init() { }
    }

    /// <summary>
    /// 怪物移动类  
    /// 向玩家移动
    /// </summary>
    public class BC_MonsterMove101 : BC_MonsterMove
    {
        private Vector2 velocity = Vector2.zero;
        private Vector2 moveangle = Vector2.zero;
        private Vector2 rb2Dposition = Vector2.zero;
        private float movetime = 0;
        private float speed = 0;

        public override void FixedUpdate(float deltaTime)
        {
            movePosition(deltaTime);
        }

        private void movePosition(float deltaTime)
        {
            // movetime starts at 0, so the first step aims at once; after that the direction is
            // refreshed every 0.1 s, not every physics step.
            movetime -= deltaTime;
            if (monster != null && monster.rb2D != null && monster.invalid == 0)
            {
                if (monster.ispush) return;
                if (monster.daze) return;
                if (movetime < 0)
                {
                    movetime = 0.1f;
                    moveangle.x = BattleManager.instance.player.go.transform.position.x - monster.go.transform.position.x;
                    moveangle.y = BattleManager.instance.player.go.transform.position.y - monster.go.transform.position.y;
                    moveangle.Normalize();
                }
                // Target = current position + direction * Speed * deltaTime, e.g. Speed 60 at 0.02
                // s moves 1.2 units.
                rb2Dposition = monster.rb2D.position;
                speed = monster.property.Speed * deltaTime;
                velocity.x = rb2Dposition.x + moveangle.x * speed;
                velocity.y = rb2Dposition.y + moveangle.y * speed;
                monster.rb2D.MovePosition(velocity);
            }
        }

        public override void Update(float deltaTime)
        {
            if (monster == null) return;
            // An x of exactly zero keeps the last facing.
            if (moveangle.x < 0)
            {
                monster.setFX(-1);
            }
            else if (moveangle.x > 0)
            {
                monster.setFX(1);
            }

            monster.setZ();
        }
    }

    /// <summary>
    /// 怪物移动类  
    /// 向随机点移动
    /// </summary>
    public class BC_MonsterMove102 : BC_MonsterMove
    {
        private Vector2 velocity = Vector2.zero;
        private Vector2 moveangle = Vector2.zero;
        private Vector2 rb2Dposition = Vector2.zero;
        private float movetime = 0;
        private float speed = 0;

        public override void FixedUpdate(float deltaTime)
        {
            movePosition(deltaTime);
        }

        private void movePosition(float deltaTime)
        {
            movetime -= deltaTime;
            if (monster != null && monster.rb2D != null && monster.invalid == 0)
            {
                if (monster.ispush) return;
                if (monster.daze) return;
                // The direction comes from monster.angle in radians and is set once, then not
                // refreshed for 999 seconds, so later changes to angle have no effect until then.
                if (movetime < 0)
                {
                    movetime = 999f;
                    moveangle.x = Mathf.Cos(monster.angle);
                    moveangle.y = Mathf.Sin(monster.angle);
                    moveangle.Normalize();
                }
                rb2Dposition = monster.rb2D.position;
                speed = monster.property.Speed * deltaTime;
                velocity.x = rb2Dposition.x + moveangle.x * speed;
                velocity.y = rb2Dposition.y + moveangle.y * speed;
                monster.rb2D.MovePosition(velocity);
            }
            
        }

        public override void Update(float deltaTime)
        {
            if (monster == null) return;
            if (moveangle.x < 0)
            {
                monster.setFX(-1);
            }
            else if (moveangle.x > 0)
            {
                monster.setFX(1);
            }

            monster.setZ();
        }
    }

    /// <summary>
    /// 怪物移动类  
    /// 治疗型移动
    /// 
    /// 当自身受伤才会移动
    /// 治疗类  怪物
    /// </summary>
    public class BC_MonsterMove103 : BC_MonsterMove
    {
        private Vector2 velocity = Vector2.zero;
        private Vector2 moveangle = Vector2.zero;
        private Vector2 rb2Dposition = Vector2.zero;
        private float speed = 0;

        public override void FixedUpdate(float deltaTime)
        {
            movePosition(deltaTime);
        }

        private void movePosition(float deltaTime)
        {
            //移动判断
            if (monster != null && monster.rb2D != null && monster.invalid == 0)
            {
                if (monster.ispush) return;
                // Moves only while hurt; HP exactly equal to HPMax keeps it still.
                if (monster.property.HP == monster.property.HPMax) return;
                if (monster.daze) return;

                // Direction is monster minus player, so it moves away from the player, re-aimed
                // every physics step.
                moveangle.x = monster.go.transform.position.x - BattleManager.instance.player.go.transform.position.x;
                moveangle.y = monster.go.transform.position.y - BattleManager.instance.player.go.transform.position.y;
                moveangle.Normalize();

                
                rb2Dposition = monster.rb2D.position;
                speed = monster.property.Speed * deltaTime;
                velocity.x = rb2Dposition.x + moveangle.x * speed;
                velocity.y = rb2Dposition.y + moveangle.y * speed;
                monster.rb2D.MovePosition(velocity);
            }
        }

        public override void Update(float deltaTime)
        {
            if (monster == null) return;
            if (moveangle.x < 0)
            {
                monster.setFX(-1);
            }
            else if (moveangle.x > 0)
            {
                monster.setFX(1);
            }

            monster.setZ();
        }
    }

    /// <summary>
    /// 怪物移动类  
    /// 爆炸类型移动
    /// 
    /// 1   暂停前摇
    /// 2   锁定移动方向（怪物前摇动作）
    /// 3   突进（普通怪物10m/s  突进怪物 30m/s）
    /// 4   眩晕期
    /// </summary>
    public class BC_MonsterMove104 : BC_MonsterMove
    {
        private Vector2 velocity = Vector2.zero;
        private Vector2 moveangle = Vector2.zero;
        private Vector2 rb2Dposition = Vector2.zero;
        private float movetime = 0;
        private float speed = 0;

        private float distance = 100;//追踪距离
        private float distancepf = 10000;//距离平方

        private float cftime = 0.5f;
        private float cflocktime = 0.5f;
        private float cfdistance = 50;//突进距离
        private float cfspeed = 300;//突进速度
        private float Push = 0;
        private float BuffResist = 0;
        private float cfcd = 3;//突进冷却

        private string pauseeffect = "";
        private string chargeeffect = "";

        /// <summary>
        /// 
        /// 1   暂停前摇
        /// 2   锁定移动方向（怪物前摇动作）
        /// 3   突进（普通怪物10m/s  突进怪物 30m/s）
        /// 4   眩晕期
        /// </summary>
        private int state = 1;//状态

        private float cfpausetime = 0;//暂停计时器

		private GameObject icon;

        protected override void init()
        {
            // MoveData holds ten '|' fields: trigger distance, pause ms, lock ms, overshoot
            // distance, charge speed, added Push, added BuffResist, cooldown ms, pause effect
            // name, charge effect name; fewer fields throw.
            string[] ss = monster.table.MoveData.Split('|');
            distance = float.Parse(ss[0]);
            // Squared, to match monster.distance.
            distancepf = distance * distance;
            cftime = float.Parse(ss[1]) * 0.001f;
            cflocktime = float.Parse(ss[2]) * 0.001f;
            cfdistance = float.Parse(ss[3]);
            cfspeed = float.Parse(ss[4]);
            Push = float.Parse(ss[5]);
            BuffResist = float.Parse(ss[6]);
            cfcd = float.Parse(ss[7]) * 0.001f;
            pauseeffect = ss[8];
            chargeeffect = ss[9];

            state = 1;
        }

        public override void FixedUpdate(float deltaTime)
        {
            movePosition(deltaTime);
        }

        private void movePosition(float deltaTime)
        {

            if (monster != null && monster.rb2D != null && monster.invalid == 0)
            {
                if (monster.ispush) return;
                if (monster.daze) return;
                //移动判断
                switch (state)
                {
                    // Only state 1 (chase) and state 4 (charge) move; states 2, 3 and 5 make no
                    // MovePosition call.
                    case 1:
                        move(deltaTime);
                        break;
                    case 2:
                        pause(deltaTime);
                        break;
                    case 3:
                        pause(deltaTime);
                        break;
                    case 4:
                        charge(deltaTime);
                        break;
                    case 5:
                        pause(deltaTime);
                        break;
                }

           }
            
        }

        public override void Update(float deltaTime)
        {
            if (monster == null) return;

            // Update owns the timers: 1 chases until in range, 2 pauses for cftime, 3 holds the
            // locked aim for cflocktime, 4 charges, 5 cools down for cfcd, then back to 1. They
            // tick even while the monster is pushed or dazed.
            switch (state)
            {
                case 1:
                    if (monster.distance < distancepf) {
                        togglepause();
                    }
                    break;
                case 2:
                    cfpausetime -= deltaTime;
                    if (cfpausetime <= 0) {
                        togglelockangle();
                    }
                    break;
                case 3:
                    cfpausetime -= deltaTime;
                    if (cfpausetime <= 0) {
                        togglecharge();
                    }
                    break;
                case 4:
                    cfpausetime -= deltaTime;
                    if (cfpausetime <= 0)
                    {
                        togglerest();
                    }
                    break;
                case 5:
                    cfpausetime -= deltaTime;
                    if (cfpausetime <= 0)
                    {
                        togglemove();
                    }
                    break;
            }

            if (moveangle.x < 0)
            {
                monster.setFX(-1);
            }
            else if (moveangle.x > 0)
            {
                monster.setFX(1);
            }
            monster.setZ();
        }

        private void togglepause() {
			// Any earlier effect is destroyed first, so only one sits on the body.
			if (icon != null)
			{
				GameObject.Destroy(icon);
				icon = null;
			}

            icon = Res.getGameObject("ysmonster",pauseeffect);
            if (icon != null)
            {
                icon.transform.SetParent(monster.body.transform);
                icon.transform.localPosition = new Vector3(0, 0, 1);
                icon.transform.localScale = new Vector3(1, 1, 1);
            }

            // The resistance bonuses last from pause to rest; togglerest subtracts the same
            // amounts, so the two must stay paired.
            monster.property.Push += Push;
            monster.property.BuffResist += BuffResist;
            cfpausetime = cftime;
            state = 2;
        }

        private void togglelockangle() {
            // The aim taken here stays fixed through the lock period and the charge.
            moveangle.x = BattleManager.instance.player.go.transform.position.x - monster.go.transform.position.x;
            moveangle.y = BattleManager.instance.player.go.transform.position.y - monster.go.transform.position.y;
            moveangle.Normalize();
            cfpausetime = cflocktime;
            state = 3;
        }

        private void togglecharge() {
			if (icon != null)
			{
				GameObject.Destroy(icon);
				icon = null;
			}

            icon = Res.getGameObject("ysmonster",chargeeffect);
            if (icon != null)
            {
                icon.transform.SetParent(monster.body.transform);
                icon.transform.localPosition = new Vector3(0, 0, 1);
                icon.transform.localScale = new Vector3(1, 1, 1);
            }

            // The charge lasts long enough to cover the trigger distance plus the overshoot, e.g.
            // (100 + 50) / 300 = 0.5 s.
            cfpausetime = (distance + cfdistance) / cfspeed;
            state = 4;
        }

        private void togglerest() {
			if (icon != null)
			{
				GameObject.Destroy(icon);
				icon = null;
			}
            monster.property.Push -= Push;
            monster.property.BuffResist -= BuffResist;
            cfpausetime = cfcd;
            state = 5;

        }

        private void togglemove() {
            state = 1;
        }

        /// <summary>
        /// Same chase as BC_MonsterMove101, re-aimed every 0.1 s.
        /// </summary>
        private void move(float deltaTime) {
            movetime -= deltaTime;
            if (movetime < 0)
            {
                movetime = 0.1f;
                moveangle.x = BattleManager.instance.player.go.transform.position.x - monster.go.transform.position.x;
                moveangle.y = BattleManager.instance.player.go.transform.position.y - monster.go.transform.position.y;
                moveangle.Normalize();
            }
            rb2Dposition = monster.rb2D.position;
            speed = monster.property.Speed * deltaTime;
            velocity.x = rb2Dposition.x + moveangle.x * speed;
            velocity.y = rb2Dposition.y + moveangle.y * speed;
            monster.rb2D.MovePosition(velocity);
        }

        private void pause(float deltaTime) {
        }

        private void charge(float deltaTime) {
            rb2Dposition = monster.rb2D.position;
            // Uses cfspeed instead of the monster's Speed.
            speed = cfspeed * deltaTime;
            velocity.x = rb2Dposition.x + moveangle.x * speed;
            velocity.y = rb2Dposition.y + moveangle.y * speed;
            monster.rb2D.MovePosition(velocity);
        }
    }

    /// <summary>
    /// 怪物移动类  
    /// 玩家进入距离前保持无效化并停止
    /// 玩家进入距离后激活，向玩家移动
    /// </summary>
    public class BC_MonsterMove105 : BC_MonsterMove
    {
        private Vector2 velocity = Vector2.zero;
        private Vector2 moveangle = Vector2.zero;
        private Vector2 rb2Dposition = Vector2.zero;
        private float movetime = 0;
        private float speed = 0;

        private float distance = 100;//追踪距离
        private float distancepf = 10000;//距离平方

        /// <summary>
        /// 
        /// 1   等待玩家接近
        /// 2   向玩家移动
        /// </summary>
        private int state = 1;//状态

        #region INIT
        protected override void init()
        {
            // invalid 3 makes BC_Monster ignore hits, attacks and lifetime checks, and makes this
            // mover's FixedUpdate skip, until the player comes near.
            monster.invalid = 3;
            // MoveData is a single trigger distance.
            distance = float.Parse(monster.table.MoveData);
            distancepf = distance * distance;
        }
        #endregion
        public override void FixedUpdate(float deltaTime)
        {
            movePosition(deltaTime);
        }

        private void movePosition(float deltaTime)
        {
            if (monster != null && monster.rb2D != null && monster.invalid == 0)
            {
                if (monster.ispush) return;
                if (monster.daze) return;
                switch (state)
                {
                    case 1:
                        pause(deltaTime);
                        break;
                    case 2:
                        move(deltaTime);
                        break;
                }

            }
        }

        private void move(float deltaTime)
        {
            movetime -= deltaTime;
            if (movetime < 0)
            {
                movetime = 0.1f;
                moveangle.x = BattleManager.instance.player.go.transform.position.x - monster.go.transform.position.x;
                moveangle.y = BattleManager.instance.player.go.transform.position.y - monster.go.transform.position.y;
                moveangle.Normalize();
            }
            rb2Dposition = monster.rb2D.position;
            speed = monster.property.Speed * deltaTime;
            velocity.x = rb2Dposition.x + moveangle.x * speed;
            velocity.y = rb2Dposition.y + moveangle.y * speed;
            monster.rb2D.MovePosition(velocity);
        }

        private void pause(float deltaTime)
        {
        }

        public override void Update(float deltaTime)
        {
            if (monster == null) return;

            if (state == 1)
            {
                // Compared with the squared distance; entering range wakes the monster permanently
                // and starts the chase.
                if (monster.distance < distancepf)
                {
                    state = 2;
                    monster.invalid = 0;
                }
            }

            if (moveangle.x < 0)
            {
                monster.setFX(-1);
            }
            else if (moveangle.x > 0)
            {
                monster.setFX(1);
            }
            monster.setZ();
        }
    }

    /// <summary>
    /// 怪物移动类  
    /// 自身时间结束
    /// 移动类型
    /// 怪物会在一段时间后消失
    /// 死亡
    /// </summary>
    public class BC_MonsterMove106 : BC_MonsterMove
    {
        private float movetime = 0;

        protected override void init()
        {
            // MoveData is a lifetime in seconds, not milliseconds.
            movetime = float.Parse(monster.table.MoveData);
        }

        public override void Update(float deltaTime)
        {
            if (monster == null) return;
            movetime -= deltaTime;

            if (movetime < 0)
            {
                // Reset so that dead runs only once; this mover never moves the body and only
                // keeps its depth current.
                movetime = 99999;
                monster.dead();
            }
            monster.setZ();
        }
    }
}
