/*
 * Bullet pinned at the player's position as of format time, which grows by enabling child objects
 * 1, 2 and 3 in turn. FixedUpdate keeps moving the rigidbody back to that fixed point. Each time
 * bullet.time passes another multiple of property.V1, it bumps pcount and re-runs setRadius.
 */
using UnityEngine;

namespace hotfix
{
    public class BC_BulletMove112 : BC_BulletMoveBase
    {
        Vector2 gopos = Vector2.zero;
        int pcount = 1;

        GameObject cc1;
        GameObject cc2;
        GameObject cc3;
        public override void FixedUpdate(float deltaTime)
        {
            // With V1 = 1000, time 1200 makes pcount 2 (cc1 and cc2 on); past 2000 it becomes 3
            // and all three are on.
            if (bullet.time > bullet.property.V1 * pcount)
            {
                pcount++;
                setRadius();
            }
            bullet.rb2D.MovePosition(gopos);
        }

        public override void format()
        {
            // GetChild needs the root to have at least four children; child 0 is left alone.
            cc1 = bullet.go.transform.GetChild(1).gameObject;
            cc2 = bullet.go.transform.GetChild(2).gameObject;
            cc3 = bullet.go.transform.GetChild(3).gameObject;

            gopos.x = BattleManager.instance.player.go.transform.position.x;
            gopos.y = BattleManager.instance.player.go.transform.position.y;
            setRadius();
        }

        void setRadius()
        {
            if(cc1!= null)cc1.SetActive(pcount >= 1);
            if (cc2 != null) cc2.SetActive(pcount >= 2);
            if (cc3 != null) cc3.SetActive(pcount >= 3);

        }
    }
}
