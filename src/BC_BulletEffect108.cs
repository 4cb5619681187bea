/*
 * Makes a cross-shaped burst on a bullet. After waittime seconds one node appears at the bullet's
 * centre. Then, every gap seconds, four more are added on the plus and minus x and y axes at
 * growing distance, for up to quancount steps. The first step also destroys the bullet body once,
 * and destroy removes all nodes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace hotfix
{
	//表现-子弹-十字放射
	public class BC_BulletEffect108 : BCom
	{
		//间隔
		public float gap = 0.1f;
		//放射个数
		public float quancount = 3f;
		//放射距离
		public float quanpos = 30f;
		//等待时间
		public float waittime = 3f;
		public bool removebody = true;
		//对象名字
		public string prefabname = "";
		//节点位置
		public List<BulletEffect108Node> golist = new List<BulletEffect108Node>();
		
		public BC_Bullet bullet;
		
		private float cdtime = 0f;
		private float usepos = 0f;
		private int indexcount = 0;
		
		private int state = 0;//等waitime 时间
		
		public void init(string prefabname,BC_Bullet bullet){
			gap = bullet.property.V1 * 0.001f;
			quancount = bullet.property.V2;
			quanpos = bullet.property.V3;
			// V4 is used directly as seconds, while V1 is converted from thousandths.
			waittime = bullet.property.V4;
			
			this.prefabname = prefabname;
			this.bullet = bullet;
			this.cdtime = 0f;
			this.state = 0;
		}
		
		
		public override void Update(float deltaTime){
			if(state == 0){
				waittime -= deltaTime;
				if(waittime < 0f){
					state = 1;
					createNodeGO(0f,0f);
				}
			}else{
				cdtime += deltaTime;
				if(cdtime >= gap){
					cdtime = 0f;
					createNode();
				}
			}
		}
		
		private void createNode(){
			indexcount ++;
			if(indexcount > quancount) return;
			if(removebody){
				if(bullet.body != null) GameObject.Destroy(bullet.body);
				removebody = false;
			}
			// Step n places nodes n times quanpos out, e.g. quanpos 30 puts step 2 at 60 on each
			// arm.
			usepos = indexcount * quanpos;
			createNodeGO(usepos,0f);
			createNodeGO(-usepos,0f);
			createNodeGO(0f,usepos);
			createNodeGO(0f,-usepos);
		}
		
		private void createNodeGO(float x,float y){
			BulletEffect108Node node = new BulletEffect108Node();
			// Nodes hang from bullet.go, not from bullet.body, which createNode destroys.
			node.create(bullet.go.transform,prefabname,x,y);
			golist.Add(node);
		}
		
		public override void destroy(){
			for(int i=0;i<golist.Count;i++){
				golist[i].destroy();
			}
		}
	}
}
