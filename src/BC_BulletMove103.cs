/*
 * Moves a bullet in a straight line along bullet.angle, in degrees, with its speed dropping by V2
 * per second. format must run first to set the direction.
 */
using UnityEngine;

namespace hotfix
{
    //V2 速度每秒减少
	public class BC_BulletMove103 : BC_BulletMoveBase
	{
		private Vector2 velocity = Vector2.zero;
		private Vector2 moveangle = Vector2.zero;
		private Vector2 re2dpos = Vector2.zero;
		private float movespeed = 0f;
		private float a=0f;
		
		public override void FixedUpdate(float deltaTime){
			movePosition(deltaTime);
			// a grows after the move, so the first step uses full Speed; with Speed 300 and V2 100
			// the bullet stops after 3 seconds.
			a += deltaTime * bullet.property.V2;
		}
		
		private void movePosition(float deltaTime){
			re2dpos = bullet.rb2D.position;
			movespeed = (bullet.property.Speed - a) * deltaTime;
			velocity.x = re2dpos.x + moveangle.x * movespeed;
			velocity.y = re2dpos.y + moveangle.y * movespeed;
			bullet.rb2D.MovePosition(velocity);
		}
		
		public override void format(){
			formatMoveangle();
		}
		
		private void formatMoveangle(){
			moveangle.x = Mathf.Cos(bullet.angle * Mathf.Deg2Rad);
			moveangle.y = Mathf.Sin(bullet.angle * Mathf.Deg2Rad);
			moveangle.Normalize();
		}
		
	}
}
