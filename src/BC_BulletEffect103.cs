/*
 * Scatters flickering objects around a bullet. After an initial wait, a node is spawned every gap
 * seconds at the bullet's current position until count is used up. Each node keeps jumping to new
 * random spots around its own spawn point, and destroy removes every node's object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace hotfix
{
	//表现-子弹-随机位置闪现
	public class BC_BulletEffect103 : BCom
	{
		//间隔
		public float gap = 0.1f;
		//在创建之前要等待
		public float wait = 1f;
		//个数
		public float count = 1f;
		//对象名字
		public string prefabname = "";
		//尺寸大小
		public  float size = 1f;
		//换下一个时间
		public float maxtime = 0.5f;
		//节点位置
		public List<BulletEffect103Node> golist = new List<BulletEffect103Node>();
		
		public BC_Bullet bullet;
		
		private float cdtime = 0f;
		
		public void init(float gap,float wait,float count,float size,float maxtime,string prefabname,BC_Bullet bullet){
			this.gap = gap;
			this.wait = wait;
			this.count = count;
			this.prefabname = prefabname;
			this.size = size;
			this.maxtime = maxtime;
			this.bullet = bullet;
			
			// Zero makes the first node appear on the first frame after the wait.
			this.cdtime = 0f;
		}
		
		
		public override void Update(float deltaTime){
			// The wait only ends once it drops below zero, and no nodes update during it.
			if(wait >= 0f){
				wait -= deltaTime;
				return;
			}
			cdtime -= deltaTime;
			if(cdtime <= 0f){
				cdtime = gap;
				// count is a float decremented by one, so a fractional value rounds up: 2.5 spawns
				// three nodes, at 2.5, 1.5 and 0.5.
				if(count > 0f){
					count--;
					BulletEffect103Node node = new BulletEffect103Node();
					golist.Add(node);
					node.create(prefabname,size,maxtime);
					node.setPos(bullet.go.transform.localPosition.x,bullet.go.transform.localPosition.y);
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
