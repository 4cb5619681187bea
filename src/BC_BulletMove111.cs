/*
 * Bullet that appears at a chosen spot and later swaps its visual body for another prefab. format
 * picks the spot once. It first tries a monster close to the player, using up to three random
 * picks. If none qualifies, it uses a random offset around the player. The bullet is then placed
 * there at z -900. FixedUpdate waits until bullet.time exceeds property.V1 and then calls
 * changeState a single time.
 */
using UnityEngine;

namespace hotfix
{
    public class BC_BulletMove111 : BC_BulletMoveBase
    {
        Vector2 gopos = Vector2.zero;
        /// <summary>
        /// 1 while waiting for the body swap, 2 afterwards; nothing sets it back, so the swap runs
        /// at most once per instance.
        /// </summary>
        int state = 1;
        public override void FixedUpdate(float deltaTime)
        {
            if (state == 1)
            {
                if (bullet.time > bullet.property.V1)
                {
                    state = 2;
                    changeState();
                }
            }
        }

        void changeState()
        {
            BulletConfig cfg = bullet.go.GetComponent<BulletConfig>();
            // Without a BulletConfig, or with an empty changeName, the body is kept, but state is
            // already 2, so there is no retry.
            if (cfg != null && !string.IsNullOrEmpty(cfg.changeName))
            {
                // The old body is destroyed before the replacement is loaded; the new one is
                // parented to the bullet root with zero local offset and unit scale, then stored
                // in bullet.body.
                Object.Destroy(bullet.body);
                GameObject newbody = Res.getGameObject("ysbullet", cfg.changeName);
                newbody.transform.SetParent(bullet.go.transform);
                newbody.transform.localPosition = Vector3.zero;
                newbody.transform.localScale = Vector3.one;
                bullet.body = newbody;
            }
        }

        public override void format()
        {
            if (BattleManager.instance.monsters.Count == 0)
            {
                gopos.x = BattleManager.instance.player.go.transform.position.x + BattleRandom.randomZF(200f);
                gopos.y = BattleManager.instance.player.go.transform.position.y + BattleRandom.randomZF(100f);
            }
            else
            {
                // When all three picks land too far from the player, null comes back and the
                // random player offset below is used.
                BC_Monster monster = getMonster(3);
                if (monster != null)
                {
                    gopos.x = monster.go.transform.position.x;
                    gopos.y = monster.go.transform.position.y;
                }
                else
                {
                    gopos.x = BattleManager.instance.player.go.transform.position.x + BattleRandom.randomZF(200f);
                    gopos.y = BattleManager.instance.player.go.transform.position.y + BattleRandom.randomZF(100f);
                }
            }
            bullet.go.transform.localPosition = new Vector3(gopos.x, gopos.y, -900f);
        }
        BC_Monster getMonster(int count)
        {
            BC_Monster monster = null;
            for (int i = 0; i < count; i++)
            {
                // The index comes from BattleRandom.randomCount of half the monster count; a pick
                // qualifies only within 250 on x and 125 on y of the player, so dx 200, dy 130
                // fails.
                int m = BattleRandom.randomCount(BattleManager.instance.monsters.Count / 2);
                monster = BattleManager.instance.monsters[m];
                if (Mathf.Abs(BattleManager.instance.player.go.transform.position.x - monster.go.transform.position.x) < 250f &&
                Mathf.Abs(BattleManager.instance.player.go.transform.position.y - monster.go.transform.position.y) < 125f)
                    return monster;
            }
            return null;
        }
    }
}
