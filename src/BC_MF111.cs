using UnityEngine;
using System.Collections.Generic;

namespace hotfix
{
	public class BC_MF111 : BC_MF
	{
        public float hsize = 500f;
        public float posbase = 250f;

        //update
        public override void Update(float deltaTime) {
            if (available()) return;

            time -= deltaTime;

            if (time <= 0f) {
                time = gap;
                if (table.Count == 0) return;
                // count is set to the configured size rather than incremented. MaxCount is not
                // checked in this wave.
                count = table.Count;
                List<float> cfgpos = new List<float>();
                // Slots run down from posbase over hsize. With the defaults and Count 5, they are
                // 250, 150, 50, -50 and -150.
                float delta = hsize / table.Count;
                for (int i = 0; i < table.Count; i++) {
                    cfgpos.Add(posbase - i * delta);
                }
                int rndcount = BattleRandom.randomCount(cfgpos.Count - 1);
                // Index 0 is never removed, so the first slot always spawns. One slot is always
                // dropped, and a second is dropped about half the time, while there is a slot
                // past the first.
                if (rndcount == 0) rndcount = 1;
                if (rndcount < cfgpos.Count) cfgpos.RemoveAt(rndcount);
                if (BattleRandom.random100() > 50) {
                    rndcount = BattleRandom.randomCount(cfgpos.Count - 1);
                    if (rndcount == 0) rndcount = 1;
                    if (rndcount < cfgpos.Count) cfgpos.RemoveAt(rndcount);
                }
                float angle = 0f;
                // The column sits left of the screen at 0.7 of the width and faces right. Slot
                // values are used as absolute y, without a player offset.
                float px = 0f - FScene.w * 0.7f;
                float py = 0f;
                for (int j = 0; j < cfgpos.Count; j++) {
                    py = cfgpos[j];
                    BattleManager.instance.createMonster(table, px, py, getLayer(), angle);
                }
            }
        }
	}
}
