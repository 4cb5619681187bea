using UnityEngine;
using System.Collections.Generic;

namespace hotfix
{
	public class BC_MF114 : BC_MF
	{

        public float hsize = 800f;
        public float posbase = 400f;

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
                // Slots run across x from posbase over hsize. With the defaults and Count 4, they
                // are 400, 200, 0 and -200.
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
                // The row sits below the screen at 0.7 of the height and faces up, at angle π/2.
                float angle = Mathf.PI / 2f;
                float px = 0f;
                float py = 0f - FScene.h * 0.7f;
                for (int j = 0; j < cfgpos.Count; j++) {
                    px = cfgpos[j];
                    BattleManager.instance.createMonster(table, px, py, getLayer(), angle);
                }
            }
        }
	}
}
