/*
 * Pulls monsters toward the bullet on each physics step. Every monster whose invalid is 0 and that
 * lies within the configured radius is moved through its rigidbody toward the bullet, at movespeed
 * reduced by its Push value.
 */
using UnityEngine;

namespace hotfix
{
	//表现-子弹-吸引 怪物
	public class BC_BulletEffect105 : BCom
	{
		private float maxdistance = 70f;
		private float movespeed = 100f;
		private float distance = 999f;
		private Vector2 velocity = Vector2.zero;
		private Vector2 moveangle = Vector2.zero;
		private Vector2 rb2Dposition = Vector2.zero;
		private float px = 0f;
		private float py = 0f;
		private float push = 0f;
		private float speed = 0f;
		
		private BC_Bullet bullet;
		private BC_Monster monster;
		
		public void init(float speed,float distance,BC_Bullet bullet){
			// The radius is stored squared so it can be compared with the squared distance below
			// without a square root.
			maxdistance = distance * distance;
			movespeed = speed;
			this.bullet = bullet;
		}
		
		
		public override void FixedUpdate(float deltaTime){
			for(int i=0;i<BattleManager.instance.monsters.Count;i++){
				monster = BattleManager.instance.monsters[i];
				if(monster.invalid == 0){
					// Push of 100 or more blocks the pull; Push 40 leaves 60, so the monster moves
					// at 60% of movespeed.
					push = 100 - monster.property.Push;
					if(push > 0){
						px = bullet.position.x - monster.position.x;
						py = bullet.position.y - monster.position.y;
						
						distance = px * px + py * py;
						if(distance < maxdistance){
							moveangle.x = px;
							moveangle.y = py;
							moveangle.Normalize();
							
							
							rb2Dposition = monster.rb2D.position;
							speed = movespeed * push * 0.01f * deltaTime;
							velocity.x = rb2Dposition.x + moveangle.x * speed;
							velocity.y = rb2Dposition.y + moveangle.y * speed;
							monster.rb2D.MovePosition(velocity);
						}
					}
				}
			}
		}
		
	}
}
