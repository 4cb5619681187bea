/*
 * On each timer tick, spawns table.Count monsters around (-0.7w, 0.7h), each offset by
 * randomZF(V1) on both axes. All of them get the heading atan2(-h, w), which points toward the
 * opposite corner at positive x and negative y. MaxCount 0 means no cap; otherwise the cap is
 * checked before every spawn.
 */
using UnityEngine;

namespace hotfix
{
	public class BC_MF103 : BC_MF
	{
        //update
        public override void Update(float deltaTime) {
            if (available())
                return;

            time -= deltaTime;

            if (time <= 0f) {
                time = gap;
                if (table.Count == 0) return;
                float angle = Mathf.Atan2(0f - FScene.h, FScene.w);
                float px = 0f - FScene.w * 0.7f;
                float py = FScene.h * 0.7f;
                for (int j = 0; j < table.Count; j++) {
                    if (table.MaxCount == 0 || BattleManager.instance.monsters.Count < table.MaxCount) {
                        float posx = px + BattleRandom.randomZF(table.V1);
                        float posy = py + BattleRandom.randomZF(table.V1);
                        BattleManager.instance.createMonster(table, posx, posy, getLayer(), angle);
                        count++;
                    }
                }
            }
        }
	}
}
