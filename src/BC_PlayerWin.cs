/*
 * Fifteen seconds after creation, this calls playerWin on the battle controller, then parks the
 * timer at 999 seconds.
 */
using UnityEngine;

namespace hotfix
{
	/// <summary>
	/// 自动确定玩家过关
	/// 现在主要是为自动测试设计
	/// </summary>
	public class BC_PlayerWin: BCom
	{
		float time = 15f;

		public override void Update (float deltaTime)
		{
			time -= deltaTime;
			if (time <= 0) 
			{
				time = 999f;
				BattleManager.instance.ctrlbattle.playerWin ();
			}
		}



	}
}
