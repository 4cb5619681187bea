/*
 * Moves a bullet straight along bullet.angle at Speed while turning its rigidbody by V2 degrees
 * per second. format shifts the body V1 units along local x, so the turn swings the body around
 * the bullet's centre.
 */
using UnityEngine;

namespace hotfix
{
	//直线运动 绕自己旋转
	//V1 轴距  V2 旋转 （旋转需要角度）
	public class BC_BulletMove110 : BC_BulletMoveBase
	{
		private Vector2 velocity = Vector2.zero;
		private Vector2 moveangle = Vector2.zero;
		private Vector2 re2dpos = Vector2.zero;
		private float movespeed = 0f;
		
		
		
		public override void FixedUpdate(float deltaTime){
			movePosition(deltaTime);
		}
		
		private void movePosition(float deltaTime){
			re2dpos = bullet.rb2D.position;
			movespeed = bullet.property.Speed * deltaTime;
			velocity.x = re2dpos.x + moveangle.x * movespeed;
			velocity.y = re2dpos.y + moveangle.y * movespeed;
			bullet.rb2D.MovePosition(velocity);
			
			// bodyangle accumulates, so V2 180 gives half a turn per second.
			bullet.bodyangle += deltaTime * bullet.property.V2;
			bullet.rb2D.MoveRotation(bullet.bodyangle);
		}
		
		public override void format(){
			bullet.body.transform.localPosition = new Vector3(bullet.property.V1,0f,0f);
			bullet.rb2D.MoveRotation(bullet.bodyangle);
			formatMoveangle();
		}
		
		private void formatMoveangle(){
			moveangle.x = Mathf.Cos(bullet.angle * Mathf.Deg2Rad);
			moveangle.y = Mathf.Sin(bullet.angle * Mathf.Deg2Rad);
			moveangle.Normalize();
		}
	}
}
