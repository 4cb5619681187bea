/*
 * Builds concentric rings of prefab instances parented to the bullet body. init places the first
 * ring at once, then Update adds one more ring every gap seconds until quancount rings exist. Ring
 * n sits at radius n times quanpos and holds n times count evenly spaced nodes; destroy removes
 * them all.
 */
using System.Collections.Generic;
using UnityEngine;

namespace hotfix
{
	//表现-子弹-多圈环绕
	public class BC_BulletEffect104 : BCom
	{
		//间隔
		public float gap = 0.2f;
		//多圈数量
		public float quancount = 3f;
		//圈与圈距离
		public float quanpos = 40f;
		public float count = 6f;
		//对象名字
		public string prefabname = "";
		//节点位置
		public List<BulletEffect104Node> golist = new List<BulletEffect104Node>();
		
		public BC_Bullet bullet;
		
		private float cdtime = 0f;
		private float usepos = 0f;
		private int usecount = 0;
		private int indexcount = 0;
		
		public void init(string prefabname,BC_Bullet bullet){
			// V1 is given in thousandths, e.g. 200 gives a 0.2 second gap.
			gap = bullet.property.V1 * 0.001f;
			quancount = bullet.property.V2;
			quanpos = bullet.property.V3;
			count = bullet.property.V4;
			
			this.prefabname = prefabname;
			this.bullet = bullet;
			this.cdtime = 0f;
			
			createNode();
		}
		
		
		public override void Update(float deltaTime){
			cdtime += deltaTime;
			if(cdtime >= gap){
				cdtime = 0f;
				createNode();
			}
		}
		
		private void createNode(){
			indexcount ++;
			// indexcount keeps rising afterwards, so later timer ticks create nothing.
			if(indexcount > quancount) return;
			usepos = indexcount * quanpos;
			usecount = indexcount * (int)count;
			if(usecount > 0){
				// With count 6 and quanpos 40, ring 2 has 12 nodes 30 degrees apart at radius 80.
				float a = 360f/usecount;
				float p = 0f;
				for(int i=0;i<usecount;i++){
					p = i * a;
					float px = Mathf.Cos(p * Mathf.Deg2Rad) * usepos;
					float py = Mathf.Sin(p * Mathf.Deg2Rad) * usepos;
					BulletEffect104Node node = new BulletEffect104Node();
					node.create(bullet.body.transform,prefabname,px,py);
					golist.Add(node);
				}
			}
			
		}
		
		public override void destroy(){
			for(int i=0;i<golist.Count;i++){
				golist[i].destroy();
			}
		}
		
	}
}
