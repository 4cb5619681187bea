/*
 * Spawns a bullet hidden at a random point near the player's position at format time. Its
 * rigidbody is pinned there on every physics step, and the body is shown once bullet.time passes
 * V1.
 */
using UnityEngine;

namespace hotfix
{
    //V1 等待时间  V3 随机x坐标  V4 随机y坐标   子弹位置在玩家
	public class BC_BulletMove109 : BC_BulletMoveBase
	{
		public override void format(){
			bullet.body.gameObject.SetActive(false);
			gopos.x = BattleManager.instance.player.go.transform.position.x + BattleRandom.randomZF(bullet.property.V3);
			gopos.y = BattleManager.instance.player.go.transform.position.y + BattleRandom.randomZF(bullet.property.V4);
		}
		
		public override void FixedUpdate(float deltaTime){
			bullet.rb2D.MovePosition(gopos);
			
			if(state == 1){
				if(bullet.time > bullet.property.V1){
					state = 2;
					bullet.body.gameObject.SetActive(true);
				}
			}
		}
		
		private Vector2 gopos = Vector2.zero;
		private int state = 1;
	}
}
