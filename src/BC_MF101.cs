/*
 * Spawns one monster per timer tick at a random point just outside the view, 20 units beyond halfw
 * or halfh. The top-or-bottom and left-or-right edges are picked with equal odds. No monster
 * spawns when MaxCount is nonzero and already reached.
 */
using UnityEngine;

namespace hotfix
{
	/// <summary>
	/// 101 
	/// </summary>
	public class BC_MF101 : BC_MF
	{
		//update
		public override void Update(float deltaTime)
		{
			if (available())
				return;

			time -= deltaTime;

			if (time <= 0f) {
				time = gap;
				if (table.MaxCount == 0 || BattleManager.instance.monsters.Count < table.MaxCount) {
					float posx = 0f;
					float posy = 0f;
					if (BattleRandom.random100() < 50) {
						posx = BattleRandom.randomZF(FScene.halfw + 20f);
						posy = FScene.halfh + 20f;
						if (BattleRandom.random100() < 50) posy = 0f - posy;
					} else {
						posy = BattleRandom.randomZF(FScene.halfh + 20f);
						posx = FScene.halfw + 20f;
						if (BattleRandom.random100() < 50) posx = 0f - posx;
					}
					BattleManager.instance.createMonster(table, posx, posy, getLayer(), 0f);
					count++;
				}
			}
		}
	}
}
