/*
 * Gives the buffed object's player component a temporary boost. addEffect sets the component's
 * power flag, attaches a half-scale icon above the battle manager's player and spawns a floating
 * label. removeEffect clears the flag and destroys the icon. Update moves the label with the
 * player until the label reports canremove.
 */
using UnityEngine;

namespace hotfix
{
	//技能临时增强
	public class BC_Buff201 : BC_BUFF
	{
		//图标
		private GameObject icon;
		
		private Ctrl_BossSay say;
		
		private BC_Player player;
		
		public override void addEffect(){
			player = bgo.getCom<BC_Player>();
			if(player == null) return;
			player.power = true;
			
			icon = Res.getGameObject("ysitem","Item_107001Buff");
			if(icon != null){
				icon.transform.SetParent(BattleManager.instance.player.go.transform);
				icon.transform.localPosition = new Vector3(0f,32f,0f);
				icon.transform.localScale = new Vector3(0.5f,0.5f,1f);
			}
			
			
			// The label sits 35 units above the player, offset by FScene.v3; Update recomputes the
			// same expression every frame.
			say = BattleManager.instance.ctrlbattle.addBossSay(player.go.transform.position.x - FScene.v3.x,player.go.transform.position.y - FScene.v3.y + 35f,"技能临时增强");
		}
		
		public override void removeEffect(){
			if(player == null) return;
			player.power = false;
			if(icon != null){
				GameObject.Destroy(icon);
				icon = null;
			}
		}
		
		public override void Update(float deltaTime){
			base.Update(deltaTime);
			if(say != null){
				if(say.canremove){
					say = null;
				}else{
					if(player == null) return;
					say.pos.x = player.go.transform.position.x - FScene.v3.x;
					say.pos.y = player.go.transform.position.y - FScene.v3.y + 35f;
				}
			}
		}
	}
}
