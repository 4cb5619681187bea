/*
 * Holds one afterimage of the trail. create loads a sprite object under FScene.root, and setPos
 * places it and resets its colour, scale and alpha. Each Update lowers scale by timescale and
 * alpha by timea per second, both clamped at 0, and BC_BulletEffect101 reuses the node once alpha
 * reaches 0.
 */
using UnityEngine;

namespace hotfix
{
	//表现-子弹-拖尾（残影）
	public class BulletEffect101Node
	{
		public GameObject go;
		public SpriteRenderer sr;
		
		public float scale = 1f;
		public float timescale = 0.5f;
		
		public float a = 1f;
		public float timea = 1f;
		//颜色
		public Color color = Color.white;
		
		public Vector3 scalev3 = Vector3.one;
		
		public void create(Sprite sprite){
			go = Res.getGameObject("ysbullet","BulletEffect101");
			go.transform.SetParent(FScene.root.transform);
			
			sr = go.GetComponent<SpriteRenderer>();
			sr.sprite = sprite;
		}
		
		public void setPos(float x,float y,Quaternion q,Color color,float scale,float a){
			Vector3 v3 = new Vector3(x ,y , -899f);
			go.transform.localPosition = v3;
			go.transform.rotation = q;
			// Resetting these here lets a recycled node start a fresh fade.
			this.color = color;
			this.scale = scale;
			this.a = a;
		}
		
		public void Update(float deltaTime){
			scale -= timescale * deltaTime;
			if(scale < 0f) scale = 0f;
			scalev3.x = scale;
			scalev3.y = scale;
			go.transform.localScale = scalev3;
			
			a -= timea * deltaTime;
			if(a < 0f) a = 0f;
			
			color.a = a;
			sr.color = color;
			
		}
		
		public void destroy(){
			GameObject.Destroy(go);
		}
	}
}
