/*
 * On each timer tick, spawns one monster beyond the bottom or top view edge, chosen with equal
 * odds, placed randomQJ(20, 80) past halfh. Its x is randomZF(300) minus the player's x, and its
 * heading is 0. No monster spawns when MaxCount is nonzero and already reached.
 */
using UnityEngine;

namespace hotfix
{
	public class BC_MF110 : BC_MF
	{
        //update
        public override void Update(float deltaTime) {
            if (available())
                return;

            time -= deltaTime;

            if (time <= 0f) {
                time = gap;
                if (table.MaxCount == 0 || BattleManager.instance.monsters.Count < table.MaxCount) {
                    float posx = BattleRandom.randomZF(300f) - BattleManager.instance.player.go.transform.position.x;
                    float posy = 0f;
                    if (BattleRandom.random100() < 50) {
                        posy = 0f - FScene.halfh - BattleRandom.randomQJ(20f, 80f);
                    } else {
                        posy = FScene.halfh + BattleRandom.randomQJ(20f, 80f);
                    }
                    BattleManager.instance.createMonster(table, posx, posy, getLayer(), 0f);
                    count++;
                }
            }
        }
	}

}
