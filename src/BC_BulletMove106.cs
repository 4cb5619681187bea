/*
 * Teleports a bullet. format picks a point near the player's position at that moment, using V3 and
 * V4. FixedUpdate waits until bullet.time passes V1, then snaps the rigidbody there for a further
 * 0.05 of bullet.time. Update then swaps the body for the BulletConfig changeName prefab, once.
 */
using UnityEngine;

namespace hotfix
{
    //V1 等待时间  V3 随机x坐标  V4 随机y坐标 
	public class BC_BulletMove106 : BC_BulletMoveBase
	{
		private Vector2 gopos = Vector2.zero;
		private int state = 1;
		
		public override void FixedUpdate(float deltaTime){
			if(state == 1){
				if(bullet.time > bullet.property.V1){
					state = 2;
				}
			}else if(state == 2){
				bullet.rb2D.MovePosition(gopos);
				if(bullet.time > bullet.property.V1 + 0.05f){
					state = 3;
				}
			}
		}
		
		public override void Update(float deltaTime){
			
			if(state == 3){
				changeState();
				// State 4 matches no branch, so the swap happens only once.
				state = 4;
			}
		}
		
		private void changeState(){
			GameObject.Destroy(bullet.body);
			BulletConfig bc = bullet.go.GetComponent<BulletConfig>();
			if(bc != null){
				GameObject go = Res.getGameObject("ysbullet",bc.changeName);
				go.transform.SetParent(bullet.go.transform);
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				bullet.body = go;
			}
			
		}
		
		public override void format(){
			gopos.x = BattleManager.instance.player.go.transform.position.x + BattleRandom.randomZF(bullet.property.V3);
			gopos.y = BattleManager.instance.player.go.transform.position.y + BattleRandom.randomZF(bullet.property.V4);
		}
	}
}
