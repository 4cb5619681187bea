/*
 * Bullet moving in a straight line at property.Speed units per second along the heading given by
 * bullet.angle. format computes the first heading. After that, the heading is rebuilt only when
 * another component raises bullet.changeAngle, which is cleared here so each request is handled
 * once.
 */
using UnityEngine;

namespace hotfix
{
    public class BC_BulletMove201 : BC_BulletMoveBase
    {
        Vector2 velocity = Vector2.zero;
        Vector2 moveangle = Vector2.zero;
        Vector2 re2dpos = Vector2.zero;
        float movespeed = 0f;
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
            re2dpos = bullet.rb2D.position;
            movespeed = bullet.property.Speed * deltaTime;
            // The next position is the current rigidbody position plus the heading times
            // Speed·deltaTime.
            velocity.x = re2dpos.x + moveangle.x * movespeed;
            velocity.y = re2dpos.y + moveangle.y * movespeed;
            bullet.rb2D.MovePosition(velocity);
        }
        public override void format()
        {
            formatMoveangle();
        }
        void formatMoveangle()
        {
            moveangle.x = Mathf.Cos(bullet.angle * Mathf.Deg2Rad);
            moveangle.y = Mathf.Sin(bullet.angle * Mathf.Deg2Rad);
            moveangle.Normalize();//单位矩阵化
        }
    }
}
