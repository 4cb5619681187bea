/*
 * Handles a map obstacle that takes bullet damage. Update keeps its depth, red flash and
 * per-bullet hit protection current, and bulletHit damages only obstacles whose table Type is 1.
 * When its 100 starting hp runs out, it drops rewards from mo.value, detaches from its tile
 * through mt and destroys its GameObject. Unlike monsters, valid hits skip dodge, crit, parry and
 * element scaling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace hotfix
{
    /// <summary>
    /// 障碍
    /// </summary>
    public class BC_Obstacle : BC_DO
    {
        /// <summary>表格</summary>
        public Table_Obstacle table;
        /// <summary>MO</summary>
        public MapObstacle mo;

        /// <summary>地砖</summary>
        public BC_MapTile mt;
        /// <summary>障碍物的图标</summary>
        public GameObject icon { get; set; }
        /// <summary>坐标</summary>
        public Vector3 bodypos = Vector3.zero;

        /// <summary>
        /// 离开Max距离从场景移除
        /// </summary>
        public int invalid = 0;

        /// <summary>记录击中子弹</summary>
        private List<HitProtection> hits = new List<HitProtection>();

        /// <summary>血量</summary>
        private float hp = 100;

        /// <summary>
        /// 创建成功
        /// </summary>
        public override void initGO(GameObject go)
        {
            base.initGO(go);

            // icon is optional; without it there is no hit flash, but damage still applies.
            if (icon != null)
            {
                SpriteRenderer b = icon.GetComponent<SpriteRenderer>();
                Material m = Resources.Load<Material>("mat/monsterHitEffect");
                if (m != null) b.material = m;
            }
            
        }

        /// <summary>
        /// 更新 
        /// </summary>
        public override void Update(float deltaTime)
        {
            setZ();


            if (hongtime > 0)
            {
                hongtime -= deltaTime;
                if (hongtime <= 0)
                {
                    if (icon != null) icon.GetComponent<SpriteRenderer>().material.SetInt("_BeAttack", 0);
                }
            }

            for (int i = hits.Count - 1; i >= 0; i--)
            {
                hits[i].time -= deltaTime;
                if (hits[i].time <= 0)
                {
                    hits.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// 设置z轴
        /// </summary>
        public void setZ()
        {
            // setZ writes the whole localPosition from bodypos, so x and y come from the last
            // setPosition call and z is (y - FScene.v3.y) * 0.01.
            bodypos.z = go.transform.position.y - FScene.v3.y;
            bodypos.z *= 0.01f;
            go.transform.localPosition = bodypos;
        }

        /// <summary>设置坐标</summary>
        public void setPosition(float x, float y)
        {
            bodypos.x = x;
            bodypos.y = y;
            go.transform.localPosition = bodypos;
        }

        /// <summary>移除障碍</summary>
        public override void destroy()
        {
            GameObject.Destroy(go);
            table = null;
            mo = null;

            mt = null;
        }

        /// <summary>
        /// 子弹击中
        /// 目前为墙壁服务的 
        /// 以后有其它功能可以更改
        /// 
        /// type
        /// 0 未实现
        /// 1 被保护
        /// 2 有效击中
        /// </summary>
        public HitData bulletHit(BC_Bullet bullet)
        {
            HitData hd = new HitData();
            // Only Type 1 obstacles respond; the others report type 0, like an invalid target.
            if (table.Type != 1)
            {
                hd.type = 0;
                return hd;
            }

            //判断无效化
            if (invalid != 0)
            {
                //无效化
                hd.type = 0;
                return hd;
            }

            //判断击中保护
            for (int i = 0; i < hits.Count; i++)
            {
                if (hits[i].gid == bullet.gid)
                {
                    hd.type = 1;
                    return hd;
                }
            }

            // Every valid hit lands and is flagged impale; damage is Atk plus randomZF of
            // AtkOffset, times AtkScale.
            hd.type = 2;
            hd.hit = true;
            hd.impale = true;
            hd.addbuff = false;
            hd.hp = (bullet.property.Atk + BattleRandom.randomZF(bullet.property.AtkOffset)) * bullet.property.AtkScale;
            //扣血成功
            hp -= hd.hp;

            //显示伤害
            BattleManager.instance.ctrlbattle.addHPText(go.transform.position.x - FScene.v3.x, go.transform.position.y - FScene.v3.y, hd, 0);

            // Reaching 0 destroys the obstacle at once, with no death delay and no protection
            // entry.
            if (hp <= 0)
            {
                dead();
            }
            else
            {
                //记录击中保护
                hits.Add(new HitProtection(bullet.gid, bullet.property.AtkGap));
                //监视受伤
                hongtime = 0.1f;
                if (icon != null) icon.GetComponent<SpriteRenderer>().material.SetInt("_BeAttack", 1);
            }
            return hd;
        }

        /// <summary>死亡方法</summary>
        private void dead()
        {
            invalid = 2;
            //爆出物品
            List<int> l = Formula.getReward(mo.value.ToString());
            // Only a single-entry reward list spawns an item; longer lists drop nothing here.
            if (l.Count == 1)
            {
                BattleManager.instance.createItem(go.transform.position.x, go.transform.position.y, l[0], null, 0);
            }
            else if (l.Count > 1)
            {
                //爆成多个物品
            }

            // The tile is told first so it can drop this obstacle, then destroy clears table, mo
            // and mt.
            if (mt!=null) mt.destroyObstacles(this);
            destroy();
        }

        /// <summary>监视受伤</summary>
        private float hongtime = 0;
    }
}
