/*
 * On each timer tick, places table.Count monsters evenly around a circle of radius V1 about the
 * origin. Each faces angle plus π, opposite its own direction from the centre. With Count 4 the
 * angles are 0, π/2, π and 3π/2. MaxCount 0 means no cap; otherwise the cap is checked before
 * every spawn.
 */
using UnityEngine;

namespace hotfix
{
	public class BC_MF102 : BC_MF
	{
        //update
        public override void Update(float deltaTime) {
            if (available())
                return;

            time -= deltaTime;

            if (time <= 0f) {
                time = gap;
                if (table.Count == 0) return;
                float bize = Mathf.PI * 2f / table.Count;
                float angle = 0f;
                for (int i = 0; i < table.Count; i++) {
                    if (table.MaxCount == 0 || BattleManager.instance.monsters.Count < table.MaxCount) {
                        angle = bize * i;
                        float posx = Mathf.Cos(angle) * table.V1;
                        float posy = Mathf.Sin(angle) * table.V1;
                        BattleManager.instance.createMonster(table, posx, posy, getLayer(), angle + Mathf.PI);
                        count++;
                    }
                }
            }
        }
	}
}
