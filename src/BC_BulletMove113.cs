/*
 * Each physics step moves the rigidbody onto the player and advances bodyangle by property.V2 per
 * second of deltaTime.
 */
using UnityEngine;

namespace hotfix
{
    //子弹跟着人，转圈
    public class BC_BulletMove113 : BC_BulletMoveBase
    {
        Vector2 moveangle = Vector2.zero;
        public override void FixedUpdate(float deltaTime)
        {
            movePosition(deltaTime);
        }
       
        void movePosition(float deltaTime)
        {
            moveangle.x = BattleManager.instance.player.go.transform.position.x;
            moveangle.y = BattleManager.instance.player.go.transform.position.y;
            bullet.rb2D.MovePosition(moveangle);
            // With V2 = 180 and deltaTime 0.02, the angle grows by 3.6 degrees per step.
            bullet.bodyangle += deltaTime * bullet.property.V2;
            bullet.rb2D.MoveRotation(bullet.bodyangle);
        }
        public override void format()
        {
            // Offsetting the body by V1 along local x makes it circle the root at radius V1 as the
            // root rotates.
            bullet.body.transform.localPosition = new Vector3(bullet.property.V1,0,0);
            bullet.rb2D.MoveRotation(bullet.bodyangle);
            formatMoveangle();
        }
        void formatMoveangle()
        {
            moveangle.x = Mathf.Cos(bullet.angle * Mathf.Deg2Rad);
            moveangle.y = Mathf.Sin(bullet.angle * Mathf.Deg2Rad);
            moveangle.Normalize();//单位矩阵化
        }
    }
}
