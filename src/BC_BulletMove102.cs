/*
 * Makes a bullet track the player: each physics step moves its rigidbody to the battle manager's
 * player's current world position.
 */
using UnityEngine;

namespace hotfix
{
	//子弹 跟随玩家位置
	public class BC_BulletMove102 : BC_BulletMoveBase
	{
		private Vector2 moveangle = Vector2.zero;
		
		public override void FixedUpdate(float deltaTime){
			movePosition(deltaTime);
		}
		
		private void movePosition(float deltaTime){
			moveangle.x = BattleManager.instance.player.go.transform.position.x;
			moveangle.y = BattleManager.instance.player.go.transform.position.y;
			
			bullet.rb2D.MovePosition(moveangle);
		}
		
	}
}
