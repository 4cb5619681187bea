/*
 * Vertical-only bounce: the item hops straight up from its start height and lands back on that
 * height. It rebounds at 0.4 of its speed and stops after two bounces.
 */
using UnityEngine;

namespace hotfix
{
    public class BC_ItemMoveDef : BCom
    {
        public BC_Item item;

        float yspeed = 0f;
        float ya = -1000f;
        float ydimian = 0f;
        int count = 2;
        Vector3 v3 = new Vector3(0f, 0f, 1000f);
        public void formatCom()
        {
            v3.x = item.go.transform.position.x;
            v3.y = item.go.transform.position.y;
            ydimian = item.go.transform.position.y;
            yspeed = BattleRandom.randomQJ(200f, 250f);
        }
        public override void Update(float deltaTime)
        {
            if (count <= 0) return;
            v3.y += yspeed * deltaTime;
            yspeed += deltaTime * ya;
            if (v3.y < ydimian && yspeed < 0)
            {
                count--;
                // A landing speed of -220 per second rebounds at 88.
                yspeed *= -0.4f;
            }
            item.go.transform.position = v3;
        }
    }
}
