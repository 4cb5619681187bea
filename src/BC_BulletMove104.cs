/*
 * Moves a bullet along bullet.angle with a constant x speed, while the y part of its speed drops
 * by V2 per second and bends its path. format sets the direction.
 */
using UnityEngine;

namespace hotfix
{
    //V2 y轴速度每秒减少

	public class BC_BulletMove104 : BC_BulletMoveBase
	{
		private Vector2 velocity = Vector2.zero;
		private Vector2 moveangle = Vector2.zero;
		private Vector2 re2dpos = Vector2.zero;
		private float a=0f;
		
		public override void FixedUpdate(float deltaTime){
			movePosition(deltaTime);
			a += deltaTime * bullet.property.V2;
		}
		
		private void movePosition(float deltaTime){
			re2dpos = bullet.rb2D.position;
			velocity.x = re2dpos.x + moveangle.x * bullet.property.Speed * deltaTime;
			// Only y uses the reduced speed: with Speed 200 and V2 100, after 1 second y moves at
			// half its starting rate while x is unchanged.
			velocity.y = re2dpos.y + moveangle.y * (bullet.property.Speed - a) * deltaTime;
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
