/*
 * Throws an item out in a bouncing arc. formatCom picks random horizontal and upward speeds and a
 * landing height near the start. Update applies 1000 per second squared of downward acceleration.
 * Each time the item falls below the landing height, it rebounds at half speed and the landing
 * height shifts by ydia. After four bounces, movement stops.
 */
using UnityEngine;

namespace hotfix
{
    public class BC_ItemMove : BCom
    {
        public BC_Item item;

        float xspeed = 0f;
        float yspeed = 0f;
        float ya = -1000f;
        float ydimian = 0f;
        float ydia = 0f;
        int count =4;
        Vector3 v3 = new Vector3(0f, 0f, 1000f);
        public void formatCom()
        {
            v3.x = item.go.transform.position.x;
            v3.y = item.go.transform.position.y;
            xspeed = BattleRandom.randomZF(70f);
            yspeed = BattleRandom.randomQJ(200f, 300f);
            ydimian = item.go.transform.position.y + BattleRandom.randomZF(50f);
            ydia = BattleRandom.randomZF(10f);
        }
        public override void Update(float deltaTime)
        {
            if (count <= 0) return;
            v3.x += xspeed * deltaTime;
            v3.y += yspeed * deltaTime;
            yspeed += deltaTime * ya;
            if (v3.y < ydimian && yspeed < 0)
            {
                count--;
                yspeed *= -0.5f;
                ydimian += ydia;
            }
            item.go.transform.position = v3;
        }
    }
}
