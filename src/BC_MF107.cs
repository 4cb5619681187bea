/*
 * On each timer tick, spawns one monster beyond the left or right view edge, chosen with equal
 * odds, placed randomQJ(20, 80) past halfw. Its y is randomZF(150) minus the player's y, and its
 * heading is 0. No monster spawns when MaxCount is nonzero and already reached.
 */
using UnityEngine;

namespace hotfix
{
	public class BC_MF107 : BC_MF
	{
        //update
        public override void Update(float deltaTime) {
            if (available())
                return;

            time -= deltaTime;

            if (time <= 0f) {
                time = gap;
                if (table.MaxCount == 0 || BattleManager.instance.monsters.Count < table.MaxCount) {
                    float posx = 0f;
                    float posy = BattleRandom.randomZF(150f) - BattleManager.instance.player.go.transform.position.y;
                    if (BattleRandom.random100() < 50) {
                        posx = 0f - FScene.halfw - BattleRandom.randomQJ(20f, 80f);
                    } else {
                        posx = FScene.halfw + BattleRandom.randomQJ(20f, 80f);
                    }
                    BattleManager.instance.createMonster(table, posx, posy, getLayer(), 0f);
                    count++;
                }
            }
        }
	}
}
