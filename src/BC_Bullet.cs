/*
 * Runs one bullet each frame: Update refreshes the position, adds elapsed milliseconds and
 * estimated travel, resolves hits from the TriggerData collider list against monsters and
 * obstacles, handles the camera edge, then checks the removal rules. A bullet ends by dead(), when
 * its Hp runs out or a type 3 lifetime expires, or by remove(), on timeout, distance or the camera
 * edge. Each of these fires its own event group and destroys bgo. The invalid field records which
 * ending happened and stops any further hits. initGO must run before Update, since it caches the
 * rigidbody and the trigger data.
 */
using UnityEngine;
using System.Collections.Generic;

namespace hotfix
{
	/// <summary>
	/// bullet
	/// </summary>
    public class BC_Bullet : BC_DO
    {
        /// <summary>
        /// Events for this bullet; TriggerEvent picks from them by TriggerType and a percentage
        /// roll.
        /// </summary>
        public List<Table_Event> eventlist = new List<Table_Event> ();

        public BattleBulletProperty property;
        public BulletConfig bc;
        public Rigidbody2D rb2D;

        /// <summary>
        /// Update adds deltaTime * 1000, so with deltaTime in seconds this counts milliseconds; it
        /// is compared against property.MaxTime.
        /// </summary>
        public float time = 0f;
        /// <summary>
        /// Travel estimated as speed times time, summed each frame rather than measured from the
        /// real position.
        /// </summary>
        public float distance = 0f;
        /// <summary>
        /// 0 while live, 1 after remove(), 2 after dead(); any nonzero value stops the collision
        /// loops and the removal checks.
        /// </summary>
        protected int invalid = 0;

        public bool canDead = false;
        public bool canRemove = false;

        /// <summary>
        /// Heading in degrees; collisionCamera reflects it and sets changeAngle so the mover
        /// rebuilds its direction once.
        /// </summary>
        public float angle = 0f;
        public bool changeAngle = false;
        public float bodyangle = 0f;
        public TriggerData cdata;

        public float size = 1f;

        public GameObject body {
            get ;
            set;
        }

        public Vector3 position = Vector3.zero;

		public override void initGO (GameObject go)
		{
			base.initGO (go);
            position = go.transform.position;
            rb2D = go.GetComponent<Rigidbody2D>();
            cdata = go.GetComponent<TriggerData>();
		}

        // UPDATE
        public override void Update(float deltaTime) {

            position = go.transform.position;

            time += deltaTime * 1000f;
            distance += deltaTime * property.Speed;

            // GData.opentest picks the capped round-robin scan; otherwise every collider is
            // checked each frame.
            if (GData.opentest) PlayerCollisionHandle();
            else PlayerCollisionHandleOld();

            if (bc.MCamera) collisionCamera();

            // Runs last, so a bullet that died from a hit this frame is already invalid and skips
            // the lifetime checks.
            bulletRemove();
        }

        public void setAngle(float value)
        {
            // Wraps by one turn only: -30 becomes 330 and 400 becomes 40, but -400 ends at -40.
            if (value < 0f) value += 360f;
            if (value > 360f) value -= 360f;
            angle = value;
            // Only bullets with Rotation 0 turn their GameObject to match the heading.
            if (property.Rotation == 0) go.transform.rotation = Quaternion.Euler(0f, 0f, value);
        }

        public float getAngle()
        {
            return body.transform.localEulerAngles.z;
        }

        public float getGOAngle()
        {
            return go.transform.localEulerAngles.z;
        }

		public override void destroy ()
		{
            bc.BulletDestroy();
            // Drops the skill reference, so no later hit adds damage to that skill's total.
            property.bpskill = null;
        }

        public void createTriggerEvent()
        {
            TriggerEvent(1);
        }

        public void boomTriggerEvent()
        {
            TriggerEvent(4);
        }

        // 碰撞

        int pzindex = 0;
        /// <summary>
        /// Most colliders examined per frame by PlayerCollisionHandle; pzindex keeps the place
        /// where the last frame stopped.
        /// </summary>
        int maxcount = 3;
        /// <summary>
        /// With 5 colliders, one frame checks 0, 1, 2 and the next checks 3, 4, 0; with 2 colliders
        /// both are checked and the cursor restarts at 0.
        /// </summary>
        private void PlayerCollisionHandle()
        {
            int count = cdata.collisionList.Count;
            if (count == 0) return;
            Collider2D col2d;
            int layer;

            int maxcount1 = maxcount;
            if (count < maxcount1) {
                maxcount1 = count;
                pzindex = 0;
            }

            for (int i = 0; i < maxcount1; i++) {
                if (invalid != 0) break;
                if (pzindex >= count) pzindex = 0;

                col2d = cdata.collisionList[pzindex];
                pzindex++;
                layer = col2d.gameObject.layer;
                // Layer 10 and every layer from 17 up count as monsters; walls, borders and water
                // match only when the config enables them.
                if (layer == 10) {
                    collisionMonster(col2d);
                    continue;
                }
                if (layer >= 17) {
                    collisionMonster(col2d);
                    continue;
                }
               
           
               
                if (bc.MWall || bc.MBorder || bc.MWater)
                {
                    if (bc.MWall && layer == 8)
                    {
                        collisionWall(col2d);
                        continue;
                    }
                    if (bc.MBorder && layer == 15)
                    {
                        collisionWall(col2d);
                        continue;
                    }
                    if (bc.MWater && layer == 16)
                    {
                        collisionWall(col2d);
                        continue;
                    }
                }
                // Layer 14 is still reached when wall flags are set but the layer matched none of
                // them.
                if (layer == 14) {
                    collisionObstacle(col2d);
                    continue;
                }

              
            }
        }

        /// <summary>
        /// Checks every collider in list order each frame, with the same layer mapping as the
        /// round-robin version.
        /// </summary>
        private void PlayerCollisionHandleOld()
        {
            Collider2D col2d;
            int layer;
            for (int i = 0; i < cdata.collisionList.Count; i++) {
                // A shot that ended on an earlier collider hits nothing more.
                if (invalid != 0) break;
                col2d = cdata.collisionList[i];
                layer = col2d.gameObject.layer;
                if (layer == 10) {
                    collisionMonster(col2d);
                }else if (layer >= 17) {
                    collisionMonster(col2d);
                } else if (bc.MWall && layer == 8) {
                    collisionWall(col2d);
                } else if (bc.MBorder && layer == 15) {
                    collisionWall(col2d);
                } else if (bc.MWater && layer == 16) {
                    collisionWall(col2d);
                } else if (layer == 14) {
                    collisionObstacle(col2d);
                }
            }
        }

        void collisionMonster(Collider2D collider)
        {
            BC_Monster monster = BattleManager.instance.getMonster(collider);
            if (monster != null) {
                HitData hd = monster.bulletHit(this);
                // Type 2 means the hit registered. An impaling hit costs one Hp, so Hp 3 passes
                // two monsters and dies on the third; any other hit ends the bullet at once.
                if (hd.type == 2) {
                    if (hd.impale) {
                        property.Hp--;
                    } else {
                        property.Hp = 0;
                    }

                    if (property.bpskill != null) property.bpskill.hurt += hd.hp;//技能统计伤害

                    if (hd.addbuff) {
                        if (property.Buff > 0 ) {
                            // Buff duration is the bullet's BuffTime scaled by the bufftime factor
                            // in the hit data.
                            BattleBuff.BulletHitMonster(this, monster, property.Buff, property.BuffTime * hd.bufftime);
                        }
                    }

                    if (!string.IsNullOrEmpty(property.Sound)) FSound.playFrameSound("sound", property.Sound);
                    if (property.ArmsType == 1f) BattleManager.instance.player.renzhanHit();
                    // Event group 5 fires only when the hit killed the monster.
                    if (hd.iskill) TriggerEvent(5);
                    if (property.Hp <= 0) {
                        dead();
                    }
                }
            }
        }

        void collisionWall(Collider2D collider)
        {

        }

        void collisionObstacle(Collider2D collider)
        {
            BC_Obstacle obstacle = BattleManager.instance.getObstacle(collider);
            if (obstacle != null) {
                HitData hd = obstacle.bulletHit(this);
                if (hd.type == 2) {
                    if (hd.impale) {
                        property.Hp--;
                    } else {
                        property.Hp = 0;
                    }
                    if (property.Hp <= 0) {
                        dead();
                    }
                    // Plays after the Hp check, so the sound still plays when this hit killed the
                    // bullet.
                    if (!string.IsNullOrEmpty(property.Sound)) FSound.playFrameSound("sound", property.Sound);
                }
            }
        }

        void collisionCamera()
        {
            int wallint = 0;
            // Edges are tested left, right, bottom, then top against the view rectangle centred on
            // FScene.v3; only the first crossed edge counts.
            if (go.transform.position.x < FScene.v3.x - FScene.halfw) wallint = 1;
            else if (go.transform.position.x > FScene.v3.x + FScene.halfw) wallint = 2;
            else if (go.transform.position.y < FScene.v3.y - FScene.halfh) wallint = 3;
            else if (go.transform.position.y > FScene.v3.y + FScene.halfh) wallint = 4;

            if (wallint > 0) {
                // MType 0 removes the bullet once it leaves the view; MType 1 reflects its
                // heading.
                if (bc.MType == 0) {
                    remove();
                }else if (bc.MType == 1) {
                    if (angle < 0f) angle = angle + 360f;
                    if (angle > 360f) angle = angle - 360f;
                    if (wallint == 1) {
                        // The left edge reflects only a leftward heading: 135 becomes 45.
                        if (angle > 90f && angle < 270f) angle = 180f - angle;
                    } else if (wallint == 2) {
                        // Right edge: 30 becomes 150, and 300 becomes -120, which stays unwrapped.
                        if (angle < 90f || angle > 270f) angle = 180f - angle;
                    } else if (wallint == 3) {
                        // Bottom edge: 225 becomes 135.
                        if (angle > 180f) angle = 360f - angle;
                    } else if (wallint == 4) {
                        // Top edge: 45 becomes 315.
                        if (angle < 180f) angle = 360f - angle;
                    }
                    // Set even when no reflection was needed, so the mover recomputes its
                    // direction anyway.
                    changeAngle = true;
                }
            }
        }

        void TriggerEvent(int type)
        {
            if (eventlist.Count > 0) {
                List<Table_Event> telist = getTriggerEventList(type);
                for (int i = 0; i < telist.Count;i ++ ) {
                    BattleEvent.BulletEvent(this, telist[i]);
                }
            }
        }

        private List<Table_Event> getTriggerEventList(int type)
        {
            List<Table_Event> newlist = new List<Table_Event>();
            for (int i = 0; i < eventlist.Count; i++) {
                if (eventlist[i].TriggerType == type) {
                    // Each matching event rolls on its own, so one call can fire several, one or
                    // none of a group.
                    if (BattleRandom.random100() < eventlist [i].Percentage) newlist.Add(eventlist[i]);
                }
            }
            return newlist;
        }

        public void dead()
        {
            // Guards only against a second dead(); a bullet already removed can still die and fire
            // event group 2.
            if (invalid == 2) return;
            invalid = 2;
            TriggerEvent(2);

            bgo.destroy();
        }

        void remove()
        {
            // Runs only on a live bullet, so it never follows dead().
            if (invalid != 0) return;
            invalid = 1;
            TriggerEvent(0);

            bgo.destroy();
        }

        void bulletRemove()
        {
            if (invalid != 0) return;

            if (canDead) {
                dead();
                return;
            } else if (canRemove) {
                remove();
                return;
            }

            // RemoveType 1 needs both limits, 2 uses time only, 3 uses time but ends through
            // dead(), and 4 needs either limit; any other value never expires here.
            switch (property.RemoveType) {
                case 1:
                    if (time >= property.MaxTime && distance >= property.MaxDistance) {
                        remove();
                    }
                    break;
                case 2:
                    if (time >= property.MaxTime) {
                        remove();
                    }
                    break;
                case 3:
                    if (time >= property.MaxTime) {
                        dead();
                    }
                    break;
                case 4:
                    if (time >= property.MaxTime || distance >= property.MaxDistance) {
                        remove();
                    }
                    break;
            }
        }
    }
}
