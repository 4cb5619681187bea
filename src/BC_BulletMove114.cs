/*
 * Bullet that flies in a straight line at property.Speed per second and re-aims on two triggers.
 * When another component sets bullet.changeAngle, the heading is rebuilt from bullet.angle.
 * Whenever property.Hp differs from the last value seen, the heading points at the player's
 * current position instead. format must run first so that the Hp baseline and the first heading
 * exist.
 */
using UnityEngine;

namespace hotfix
{
    public class BC_BulletMove114 : BC_BulletMoveBase
    {
        Vector2 velocity = Vector2.zero;
        Vector2 moveangle = Vector2.zero;
        Vector2 re2dpos = Vector2.zero;
        float movespeed = 0f;

        int oldhp = 100;
        public override void FixedUpdate(float deltaTime)
        {
            movePosition(deltaTime);
        }

        void movePosition(float deltaTime)
        {
            if (bullet.changeAngle)
            {
                bullet.changeAngle = false;
                formatMoveangle();
            }
            // Any Hp change, up or down, re-aims once; oldhp then tracks the new value.
            if (oldhp != bullet.property.Hp)
            {
                oldhp = bullet.property.Hp;
                randomMoveangle();
            }
            re2dpos = bullet.rb2D.position;
            movespeed = bullet.property.Speed * deltaTime;
            // Speed 300 and deltaTime 0.02 give a 6-unit step along the unit heading.
            velocity.x = re2dpos.x + moveangle.x * movespeed;
            velocity.y = re2dpos.y + moveangle.y * movespeed;
            bullet.rb2D.MovePosition(velocity);
        }
        public override void format()
        {
            oldhp = bullet.property.Hp;
            formatMoveangle();
        }
        void formatMoveangle()
        {
            moveangle.x = Mathf.Cos(bullet.angle * Mathf.Deg2Rad);
            moveangle.y = Mathf.Sin(bullet.angle * Mathf.Deg2Rad);
            moveangle.Normalize();//单位矩阵化
        }
        void randomMoveangle()
        {
            moveangle.x = BattleManager.instance.player.go.transform.position.x - bullet.go.transform.position.x;
            moveangle.y = BattleManager.instance.player.go.transform.position.y - bullet.go.transform.position.y;
            moveangle.Normalize();//单位矩阵化
        }
    }
}
