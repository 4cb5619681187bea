using UnityEngine;
using System.Collections.Generic;

namespace hotfix
{
	public class BC_MF109 : BC_MF
	{
        //update
        public override void Update(float deltaTime) {        
            if (available())
                return;
        
            time -= deltaTime;
        
            if (time <= 0f) {
                time = gap;
                if (table.Count == 0) return;
                // count is set to the configured size rather than incremented. MaxCount is not
                // checked in this wave.
                count = table.Count;
                List<float> cfgpos = new List<float>();
                // Spreads Count slots down from 190 over 420 units. For example, Count 6 gives
                // 190, 120, 50, -20, -90 and -160.
                float size = 420f / table.Count;
                for (int i = 0; i < table.Count; i++) {
                    cfgpos.Add(190f - i * size);
                }
                int rndcount = BattleRandom.randomCount(cfgpos.Count - 1);
                // Index 0 is never removed, so the top slot always spawns. One slot is always
                // dropped, and a second is dropped about half the time, while there is a slot
                // past the first.
                if (rndcount == 0) rndcount = 1;
                if (rndcount < cfgpos.Count) cfgpos.RemoveAt(rndcount);
                if (BattleRandom.random100() > 50) {
                    rndcount = BattleRandom.randomCount(cfgpos.Count - 1);
                    if (rndcount == 0) rndcount = 1;
                    if (rndcount < cfgpos.Count) cfgpos.RemoveAt(rndcount);
                }
                // The column sits right of the screen at 0.7 of the width and faces left, at angle
                // π.
                float angle = Mathf.PI;
                float px = FScene.w * 0.7f;
                float py = 0f;
                for (int j = 0; j < cfgpos.Count; j++) {
                    // Each slot is offset by the player's negated y.
                    py = cfgpos[j] - BattleManager.instance.player.go.transform.position.y;
        
                    BattleManager.instance.createMonster(table, px, py, getLayer(), angle);
                }
            }
        }
	}
}
