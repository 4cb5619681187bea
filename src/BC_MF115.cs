/*
 * On each timer tick, spawns one monster at the table's (V1, V2), jittered by randomZF(30) on each
 * axis and shifted by minus the player's position. Its heading is 0. No monster spawns when
 * MaxCount is nonzero and already reached.
 */
using UnityEngine;

namespace hotfix
{
	public class BC_MF115 : BC_MF
	{
        //update
        public override void Update(float deltaTime) {
            if (available())
                return;

            time -= deltaTime;

            if (time <= 0f) {
                time = gap;
                if (table.MaxCount == 0 || BattleManager.instance.monsters.Count < table.MaxCount) {
                    float posx = table.V1 + BattleRandom.randomZF(30f) - BattleManager.instance.player.go.transform.position.x;
                    float posy = table.V2 + BattleRandom.randomZF(30f) - BattleManager.instance.player.go.transform.position.y;
                    BattleManager.instance.createMonster(table, posx, posy, getLayer(), 0f);
                    count++;
                }
            }
        }
	}
}
