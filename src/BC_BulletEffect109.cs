/*
 * Shows a countdown digit 25 units above a bullet. Each frame the child sprite is set to the
 * remaining whole seconds, and the display is destroyed once the countdown goes below zero.
 */
using UnityEngine;

namespace hotfix
{
	//表现-子弹-子弹存在倒计时  显示
	public class BC_BulletEffect109 : BCom
	{
		private GameObject go;
		private float downtime = 3f;
		private bool isremove = false;
		private SpriteRenderer sr;
		public void init(float downtime,BC_Bullet bullet){
			this.downtime = downtime;
			go = Res.getGameObject("ysitem","SceneTimeCD");
			go.transform.SetParent(bullet.go.transform);
			go.transform.localPosition = new Vector3(0f,25f,0f);
			go.transform.localScale = Vector3.one;
			sr = go.transform.GetChild(0).GetComponent<SpriteRenderer>();
		}
		
		public override void Update(float deltaTime){
			if(isremove) return;
			downtime -= deltaTime;
			// Rounds up and caps at 9, so 2.3 seconds left shows 3 and 12 seconds shows 9.
			int downtimeint = (int)Mathf.Ceil(downtime);
			if(downtimeint > 9) downtimeint = 9;
			sr.sprite = Res.getSprite("ysitem",downtimeint.ToString());
			if(downtime < 0f){
				GameObject.Destroy(go);
				isremove = true;
			}
		}
	}
}
