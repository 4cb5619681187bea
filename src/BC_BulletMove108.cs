using UnityEngine;

namespace hotfix
{
	/// <summary>
	/// Moves a bullet straight at Speed along a heading that wanders. After each random interval
	/// drawn from V1 and V2, in thousandths of a second, a random turn from V3 is added to
	/// bullet.angle and the direction is recomputed. format sets the first interval and the
	/// direction.
	/// </summary>
	public class BC_BulletMove108 : BC_BulletMoveBase
	{
		//V1和V2 随机改变方向的时间范围
		//V3 随机方向范围 -V3 到 V3
		private Vector2 velocity = Vector2.zero;
		private Vector2 moveangle = Vector2.zero;
		private Vector2 re2dpos = Vector2.zero;
		private float movespeed = 0f;
		private float gap = 1f;
		
		public override void FixedUpdate(float deltaTime){
			// Turning before moving lets a new heading take effect on the same step.
			changeAngle(deltaTime);
			movePosition(deltaTime);
		}
		
		private void movePosition(float deltaTime){
			re2dpos = bullet.rb2D.position;
			movespeed = bullet.property.Speed * deltaTime;
			velocity.x = re2dpos.x + moveangle.x * movespeed;
			velocity.y = re2dpos.y + moveangle.y * movespeed;
			bullet.rb2D.MovePosition(velocity);
		}
		
		private void changeAngle(float deltaTime){
			gap -= deltaTime;
			if(gap <= 0f){
				bullet.angle += BattleRandom.randomZF(bullet.property.V3);
				setgap();
				formatMoveangle();
			}
		}
		
		public override void format(){
			setgap();
			formatMoveangle();
		}
		
		private void formatMoveangle(){
			moveangle.x = Mathf.Cos(bullet.angle * Mathf.Deg2Rad);
			moveangle.y = Mathf.Sin(bullet.angle * Mathf.Deg2Rad);
			moveangle.Normalize();
		}
		
		private void setgap(){
			gap = BattleRandom.randomQJ(bullet.property.V1, bullet.property.V2) * 0.001f;
		}
	}
}
