/*
 * Lobs a bullet under gravity to a random offset. format picks the offset from V3 and V4 and
 * solves the launch velocity so the bullet arrives at the end of the move time. FixedUpdate moves
 * the rigidbody and applies gravity V2. Once bullet.time passes MaxTime minus V5, the body is
 * swapped for the BulletConfig changeName prefab and the boom event fires.
 */
using UnityEngine;

namespace hotfix
{
    //V2 重力  V3 随机x坐标  V4 随机y坐标  V5 爆炸时间
	public class BC_BulletMove105 : BC_BulletMoveBase
	{
		private Vector2 gopos = Vector2.zero;
		private Vector2 movespeed = Vector2.zero;
		
		//爆炸时间
		private float boomtime = 0f;
		//移动时间
		private float movetime = 0f;
		
		private int state = 1;
		
		public override void FixedUpdate(float deltaTime){
			if(state == 1){
				movePosition(deltaTime);
				movespeed.y -= deltaTime * bullet.property.V2;
				if(bullet.time > bullet.property.MaxTime - boomtime){
					state = 2;
					changeState();
				}
			}
		}
		
		
		private void movePosition(float deltaTime){
			if(bullet.rb2D == null) return;
			bullet.rb2D.MovePosition(bullet.rb2D.position + movespeed * deltaTime);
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
			bullet.boomTriggerEvent();
			
		}
		
		public override void format(){
			gopos.x = BattleRandom.randomZF(bullet.property.V3);
			gopos.y = BattleRandom.randomZF(bullet.property.V4);
			boomtime = bullet.property.V5;
			movetime = bullet.property.MaxTime - boomtime;
			float movetimef = movetime*0.001f;
			movespeed.x = gopos.x/movetimef;
			// Solves y = vy t - g t²/2 for vy: a target y of 0, V2 200 and a 1 second move give vy
			// 100.
			movespeed.y = (gopos.y + bullet.property.V2*movetimef*movetimef*0.5f)/movetimef ;
		}
	}
}
