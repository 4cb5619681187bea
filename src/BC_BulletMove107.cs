/*
 * Moves a bullet straight along bullet.angle while shrinking it with the distance travelled.
 * bullet.size and the body's scale drop together, and canDead is set once size reaches V4 percent.
 * format sets the rates and the direction.
 */
using UnityEngine;

namespace hotfix
{
    //V1 无用  V2 快速消失时间  V3 变换为自己大小的百分比  V4 当自己大小小于这个值 如果碰撞对象 则消失
	public class BC_BulletMove107 : BC_BulletMoveBase
	{
		private Vector2 velocity = Vector2.zero;
		private Vector2 moveangle = Vector2.zero;
		private Vector2 re2dpos = Vector2.zero;
		private float movespeed = 0f;
		private float changesize = 0f;
		
		private float movepos = 0f;
		
		private float bodysize = 1f;
		private float bodychangesize = 0f;
		
		public override void FixedUpdate(float deltaTime){
			movePosition(deltaTime);
		}
		
		private void movePosition(float deltaTime){
			re2dpos = bullet.rb2D.position;
			movespeed = bullet.property.Speed * deltaTime;
			velocity.x = re2dpos.x + moveangle.x * movespeed;
			velocity.y = re2dpos.y + moveangle.y * movespeed;
			bullet.rb2D.MovePosition(velocity);
			
			movepos = deltaTime * bullet.property.Speed;
			bullet.size -= movepos * changesize;
			if(bullet.size <= bullet.property.V4*0.01f){
				bullet.canDead = true;
			}
			bodysize -= movepos * bodychangesize;
			bullet.body.transform.localScale = new Vector3(bodysize,bodysize,1f);
		}
		
		public override void format(){
			// A V2 of zero or less keeps both rates at 0, so nothing shrinks.
			if(bullet != null && bullet.property.V2 > 0f){
				// V3 percent is lost per V2 units travelled: V3 50 and V2 200 give 0.0025 per
				// unit, so 200 units cut size by 0.5. Dividing by size makes the body scale, which
				// starts at 1, lose the same fraction.
				changesize = bullet.property.V3 * 0.01f / bullet.property.V2;
				bodychangesize = bullet.property.V3 * 0.01f / (bullet.property.V2 * bullet.size);
			}
			formatMoveangle();
		}
		
		private void formatMoveangle(){
			moveangle.x = Mathf.Cos(bullet.angle * Mathf.Deg2Rad);
			moveangle.y = Mathf.Sin(bullet.angle * Mathf.Deg2Rad);
			moveangle.Normalize();
		}
		
	}
}
