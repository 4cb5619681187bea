/*
 * Leaves an afterimage trail behind a bullet. Every gap seconds a node copies the bullet body's
 * sprite, position and rotation, then fades and shrinks each frame. Faded nodes are recycled
 * rather than recreated, and destroy removes every node's object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace hotfix
{
	//表现-子弹-拖尾（残影）
	public class BC_BulletEffect101 : BCom
	{
		//间隔
		public float gap = 0.1f;
		//显示时间
		public float time = 1f;
		//倍率
		public float scale = 1f;
		//到达缩放倍率
		public float endsize = 0.5f;
		//开始a值
		public float sa = 1f;
		//颜色
		public Color color;
		//节点位置
		public List<BulletEffect101Node> golist = new List<BulletEffect101Node>();
		
		public BC_Bullet bullet;
		
		private float cdtime = 0f;
		
		public void init(float gap,float time,float scale,float size,float sa,Color color,BC_Bullet bullet){
			this.gap = gap;
			this.time = time;
			this.scale = scale;
			this.endsize = size;
			this.bullet = bullet;
			this.sa = sa;
			this.color = color;
			// A zero time would make the shrink and fade rates set below divide by zero.
			if(this.time == 0f) this.time = 1f;
			this.cdtime = gap;
		}
		
		
		public override void Update(float deltaTime){
			cdtime -= deltaTime;
			if(cdtime <= 0f){
				cdtime = gap;
				BulletEffect101Node node;
				// Nodes are appended in creation order, so the head is the oldest. It is reused
				// only once its alpha reaches 0; otherwise the list grows.
				if(golist.Count > 0 && golist[0].a <= 0f){
					node = golist[0];
					golist.RemoveAt(0);
					golist.Add(node);
					node.setPos(bullet.go.transform.localPosition.x,bullet.go.transform.localPosition.y,bullet.body.transform.rotation,color,scale,sa);
				}else{
					node = new BulletEffect101Node();
					golist.Add(node);
					// Shrink per second: with scale 1, endsize 0.5 and time 1, scale drops 0.5 per
					// second, reaching half size just as the alpha reaches 0.
					node.timescale = (1f - endsize)/time*scale;
					node.timea = sa / time;
					node.create(bullet.body.GetComponent<SpriteRenderer>().sprite);
					node.setPos(bullet.go.transform.localPosition.x,bullet.go.transform.localPosition.y,bullet.body.transform.rotation,color,scale,sa);
				}
			}
			for(int i=0;i<golist.Count;i++){
				golist[i].Update(deltaTime);
			}
		}
		
		public override void destroy(){
			for(int i=0;i<golist.Count;i++){
				golist[i].destroy();
			}
		}
		
	}
}
