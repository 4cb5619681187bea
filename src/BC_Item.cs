/*
 * Battle item that is drawn toward the player, collected or expired. Update counts time in
 * milliseconds and first collects the item if openpickup is set. It then lerps the item toward the
 * player (openabsorb) or toward a point offset from the player (openpiao). Last, it applies the
 * table's RemoveType expiry. The invalid field gates every path, so collection and removal each
 * happen once.
 */
using UnityEngine;

namespace hotfix
{
    public class BC_Item : BC_DO
    {
        public float time = 0f;
        protected float distance = 0f;
        protected int invalid = 0;//是否可以，0为可以；1为已经销毁；2为已经拿到了
        protected bool openabsorb = false;
        protected bool openpickup = false;
        protected bool openpiao = false;
        protected float absorbtime = 0f;

        protected Vector3 gotopos = Vector3.zero;

        public Table_Item table;

        public int gold = 0;
        public SData_Equip equip;
        public string mkey; //描述

        private float px = 0f;
        private float py = 0f;

        private float xispeed = 2f;

        public float expScale = 1f;

        public float protectTime = 0f;

        public override void destroy()
        {
            Object.Destroy(go);
        }
        public override void Update(float deltaTime)
        {
            // time is in milliseconds and is compared with table.MaxTime; protectTime counts down
            // in seconds.
            time += deltaTime * 1000f;
            protectTime -= deltaTime;
            // Pickup is checked before movement, so an item that reaches the player this frame is
            // collected on the next Update.
            if (openpickup&&invalid == 0)
            {

                BattleManager.instance.player.getItem(this);
                dead();

                if (!string.IsNullOrEmpty(table.Sound))
                    FSound.playFrameSound("sound", table.Sound);
            }
            if (openabsorb && invalid == 0)
            {
                // With xispeed 2 the lerp factor hits 1 after 0.5 s; it is clamped there, the item
                // lands on its target, and pickup is armed.
                absorbtime += deltaTime * xispeed;
                if (absorbtime > 1f)
                {
                    openpickup = true;
                    absorbtime = 1f;
                }
                go.transform.position = Vector3.Lerp(go.transform.position, BattleManager.instance.player.go.transform.position, absorbtime);
            }

            if (openpiao && invalid == 0)
            {
                absorbtime += deltaTime*xispeed;
                if (absorbtime > 1f)
                {
                    openpickup = true;
                    absorbtime = 1f;
                }
                // The target is offset from the player by 0.93 of FScene.halfw on x and minus 0.87
                // of halfh on y.
                gotopos.x = BattleManager.instance.player.go.transform.position.x + FScene.halfw*0.93f;
                gotopos.y = BattleManager.instance.player.go.transform.position.y - FScene.halfh *0.87f;
                go.transform.position = Vector3.Lerp(go.transform.position, gotopos, absorbtime);
            }

            bulletRemove();
        }
        
        public void absorbToPos(Vector3 v3, float absorbDis)
        {
            // Ignored for items already collected or removed, without a GameObject, or still
            // inside protectTime.
            if (invalid != 0 || go == null) return;
            if (protectTime > 0) return;
            px = v3.x - go.transform.position.x;
            py = v3.y - go.transform.position.y;
            // distance is squared, so absorbDis is compared against a squared length; px 20, py 15
            // gives 625, below 700, which arms pickup even for non-magnet items.
            distance = px * px + py * py;
            if (table.Magnet == 1 && distance <= absorbDis)
            {
                openabsorb = true;
            }
            if (distance < 700)
            {
                openpickup = true;
            }
        }

        /// <summary>
        /// Only magnet items respond: absorption slows to 0.5 (the lerp reaches 1 after 2 s) and
        /// expScale becomes 3.
        /// </summary>
        public void changeOpenabsorb()
        {
            if (table.Magnet == 1)
            {
                openabsorb = true;
                xispeed = 0.5f;
                expScale = 3f;
            }
        }
        /// <summary>
        /// Forces absorption even when Magnet is not 1, at a speed of BattleRandom.random() plus
        /// 0.5.
        /// </summary>
        public void Autoopenabsorb()
        {
            openabsorb = true;
            xispeed = BattleRandom.random() + 0.5f;
        }

        void dead()
        {
            // Setting invalid first keeps the Update branches and bulletRemove from acting on this
            // item again.
            invalid = 2;
            BattleItemManager.removeItem(this);
            // Only these two table IDs add to info.demoAddGold / demoAddEquipList and notify
            // ctrlbattle.
            if (table.ID == 101001)
            {
                BattleManager.instance.info.demoAddGold += gold;
                BattleManager.instance.ctrlbattle.playerGetGold(gold);
            }
            else if (table.ID == 101002)
            {
                BattleManager.instance.info.demoAddEquipList.Add(equip);
                BattleManager.instance.ctrlbattle.playerGetEquip(equip);
            }
            bgo.destroy();
        }
        void remove()
        {
            // Expiry without reward: invalid becomes 1 and nothing is granted.
            invalid = 1;
            BattleItemManager.removeItem(this);
            bgo.destroy();
        }

        void bulletRemove()
        {
            if (invalid != 0) return;
            switch (table.RemoveType)
            {
                case 1://1出现，如果距离玩家大于n格，就删除；
                    if (time >= table.MaxTime)
                    {
                        if (Mathf.Abs(BattleManager.instance.player.go.transform.position.x - go.transform.position.x) > 350f ||
                        Mathf.Abs(BattleManager.instance.player.go.transform.position.y - go.transform.position.y) > 170f)
                        {
                            remove();
                        }
                        else
                        {
                            // The item is still near the player; pulling time back 5 ms makes the
                            // distance test run again once time passes MaxTime again.
                            time -= 5f;
                        }
                    }
                    break;
                case 2://2出现，t秒后消失
                    if (time >= table.MaxTime)
                    {
                        remove();
                    }
                    break;
                case 3://3出现，t秒后消失，并有奖励；
                    if (time >= table.MaxTime)
                    {
                        // Unlike case 2, this goes through dead(), so the ID-based gold or
                        // equipment reward is granted without a pickup.
                        dead();
                    }
                    break;
            }
        }
    }
}
