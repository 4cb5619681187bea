/*
 * Fades the bullet body's sprite in over t1 seconds up to alpha a and holds it there. It then
 * fades the sprite out over the last t3 seconds of the bullet's MaxTime.
 */
using UnityEngine;

namespace hotfix
{
	//表现-子弹-  出现 结束 的渐变系
	public class BC_BulletEffect107 : BCom
	{
		//0 结束   1 开始出现 2 正常状态  3开始消失
		private float state = 1f;
		//出现渐变时间
		private float t1 = 0f;
		//正常状态时间
		private float t2 = 0f;
		//消失渐变时间
		private float t3 = 0f;
		//最大a值
		private float a = 0.5f;
		
		private float time = 0f;
		private float usea = 0f;
		
		private Color color = new Color(1f,1f,1f,0f);
		
		private BC_Bullet bullet;
		private SpriteRenderer sr;
		
		public void init(float t1,float t2,float t3,float a,BC_Bullet bullet){
			this.t1 = t1;
			this.t2 = t2;
			this.t3 = t3;
			this.a = a;
			this.bullet = bullet;
			sr = this.bullet.body.GetComponent<SpriteRenderer>();
			sr.color = color;
		}
		
		public override void FixedUpdate(float deltaTime){
			time += deltaTime;
			if(state == 1){
				// usea climbs by deltaTime/t1, reaching about 1 after t1 seconds, so the alpha
				// ends near a.
				usea += deltaTime/t1;
				color.a = usea * a;
				sr.color = color;
				if(time >= t1) state = 2;
			}else if(state == 2){
				// MaxTime is in milliseconds: with 3000 and t3 0.5, the fade-out starts at 2.5
				// seconds.
				if(time >= bullet.property.MaxTime*0.001f - t3) state = 3;
			}else if(state == 3){
				usea -= deltaTime/t3;
				color.a = usea * a;
				sr.color = color;
			}
		}
		
		public override void destroy(){
			sr = null;
		}
	}
}
