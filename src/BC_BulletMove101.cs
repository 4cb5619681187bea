/*
 * Moves a bullet's rigidbody each physics step along the unit vector of bullet.angle at
 * property.Speed. That vector is rebuilt only when format() is called or changeAngle is set.
 */
using UnityEngine;

namespace hotfix
{
	/// <summary>
	/// bullet move
	/// </summary>
	public class BC_BulletMove101  : BC_BulletMoveBase
	{
        Vector2 velocity = Vector2.zero;
        Vector2 moveangle = Vector2.zero;

        Vector2 re2dpos = Vector2.zero;
        float movespeed = 0f;

        public override void FixedUpdate(float deltaTime) {
            movePosition(deltaTime);
        }

		//bullet move
        void movePosition(float deltaTime) {
            if (bullet.changeAngle) {
                bullet.changeAngle = false;
                formatMoveangle();
            }
            re2dpos = bullet.rb2D.position;
            movespeed = bullet.property.Speed * deltaTime;
            // Angle 90 gives (0, 1); at speed 600 with deltaTime 0.02 the target is 12 units above
            // the current position.
            velocity.x = re2dpos.x + moveangle.x * movespeed;
            velocity.y = re2dpos.y + moveangle.y * movespeed;

            bullet.rb2D.MovePosition (velocity);
        }

        public override void format()
        {
            formatMoveangle();
        }

        void formatMoveangle() {
            moveangle.x = Mathf.Cos (bullet.angle * Mathf.Deg2Rad);
            moveangle.y = Mathf.Sin (bullet.angle * Mathf.Deg2Rad);
            moveangle.Normalize ();
        }
	}
}
