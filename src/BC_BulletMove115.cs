/*
 * Bullet placed at a random offset from where it already stands, which swaps its body prefab once
 * after property.V1 of bullet.time. state moves from 1 to 2 before changeState runs. So a missing
 * BulletConfig or an empty changeName leaves the body unchanged for good.
 */
using UnityEngine;

namespace hotfix
{
    public class BC_BulletMove115 : BC_BulletMoveBase
    {
        Vector2 gopos = Vector2.zero;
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
            if (cfg != null &&! string.IsNullOrEmpty(cfg.changeName))
            {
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
            // Offsets come from BattleRandom.randomZF with 100 on x and 60 on y; z is forced to
            // -900.
            gopos.x = bullet.go.transform.position.x + BattleRandom.randomZF(100f);
            gopos.y = bullet.go.transform.position.y + BattleRandom.randomZF(60f);
            bullet.go.transform.localPosition = new Vector3(gopos.x, gopos.y, -900f);
        }
    }
}
