/*
 * Heals the player in steps while its usestate is 0. Entering that state starts a cd1 wait, after
 * which addDrumstick(addhp) runs every cd2 seconds. Any other usestate stops the healing, so the
 * cd1 wait starts over.
 */
using UnityEngine;

namespace hotfix
{
	//均速补给
	public class BC_Buff202 : BC_BUFF
	{
		//cd1
		private float cd1 = 2f;
		//cd2
		private float cd2 = 1f;
		//addhp
		private float addhp = 0.02f;
		//恢复时间
		private bool huifu = false;
		//倒计时
		private float downtime = 9999f;
		
		private BC_Player player;
		
		public override void addEffect(){
			player = bgo.getCom<BC_Player>();
			cd1 = table.V1;
			cd2 = table.V2;
			// V3 is a percentage, e.g. 2 becomes 0.02.
			addhp = table.V3 * 0.01f;
		}
		
		public override void Update(float deltaTime){
			if(player == null) return;
			if(huifu){
				if(player.usestate != 0){
					huifu = false;
				}else{
					downtime -= deltaTime;
					if(downtime <= 0f){
						player.addDrumstick(addhp);
						downtime = cd2;
					}
				}
			}else{
				if(player.usestate == 0){
					huifu = true;
					downtime = cd1;
				}
			}
		}
	}
}
