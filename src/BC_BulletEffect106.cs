/*
 * Lines prefab instances up along the bullet's direction. init places the first node, then Update
 * adds one every gap seconds until quancount exist. Node n is parented to the bullet body at
 * distance n times quanpos, and destroy removes them all.
 */
using System.Collections.Generic;
using UnityEngine;

namespace hotfix
{
	//表现-子弹-沿方向排列
	public class BC_BulletEffect106 : BCom
	{
		//间隔
		public float gap = 0.2f;
		//多圈数量
		public float quancount = 3f;
		//圈与圈距离
		public float quanpos = 40f;
		//对象名字
		public string prefabname = "";
		//节点位置
		public List<BulletEffect106Node> golist = new List<BulletEffect106Node>();
		
		public BC_Bullet bullet;
		
		private float cdtime = 0f;
		private float usepos = 0f;
		private int indexcount = 0;
		
		public void init(string prefabname,BC_Bullet bullet){
			// V1 is in thousandths of a second.
			gap = bullet.property.V1 * 0.001f;
			quancount = bullet.property.V2;
			quanpos = bullet.property.V3;
			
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
			if(indexcount > quancount) return;
			usepos = indexcount * quanpos;
			
			// Mathf.Cos and Sin take radians, and bullet.angle is passed unconverted; with quanpos
			// 40 the third node lands 120 units out.
			float px = Mathf.Cos(bullet.angle) * usepos;
			float py = Mathf.Sin(bullet.angle) * usepos;
			BulletEffect106Node node = new BulletEffect106Node();
			node.create(bullet.body.transform,prefabname,px,py);
			golist.Add(node);
		}
		
		public override void destroy(){
			for(int i=0;i<golist.Count;i++){
				golist[i].destroy();
			}
		}
		
	}
}
