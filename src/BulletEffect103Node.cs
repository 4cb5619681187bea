/*
 * Holds one flashing object. setPos stores an anchor point and places the object at a random
 * offset from it, and Update re-rolls the offset around the same anchor every maxtime seconds.
 */
using UnityEngine;

namespace hotfix
{
	//表现-子弹-随机位置闪现
	public class BulletEffect103Node
	{
		public GameObject go;
		
		//尺寸大小
		public  float size = 50f;
		//换下一个时间
		public float maxtime = 0.5f;
		public float time = 0f;
		
		private float bx = 0f;
		private float by = 0f;
		
		public void create(string prefabname,float size,float maxtime){
			go = Res.getGameObject("ysbullet",prefabname);
			go.transform.SetParent(FScene.root.transform);
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			
			this.size = size;
			this.maxtime = maxtime;
		}
		
		public void setPos(float bx,float by){
			this.bx = bx;
			this.by = by;
			float px = bx + BattleRandom.randomZF(size);
			// The y range is 40% of the x range, so size 50 passes 20 for y.
			float py = by + BattleRandom.randomZF(size*0.4f);
			Vector3 v3 = new Vector3(px ,py, -899f);
			go.transform.localPosition = v3;
		}
		
		public void Update(float deltaTime){
			time += deltaTime;
			if(time >= maxtime){
				time = 0f;
				setPos(bx,by);
			}
		}
		
		public void destroy(){
			GameObject.Destroy(go);
		}
	}
}
