/*
 * Moves an indicator GameObject that points from the player toward an item. While the item is
 * within FScene.halfw and halfh of the player on both axes, the indicator gets local offset (0,
 * 40) and a -90 degree rotation. Once the item leaves that box, getIntersectPoint finds where the
 * line from an inset rectangle's centre to the item crosses the rectangle's border. The indicator
 * is moved there and rotated to the item's bearing from the player.
 */
using UnityEngine;

namespace hotfix
{
    public class BC_ItemInstruct : BCom
    {
        public GameObject go;
        public BC_Item item;

        Vector3 v3 = Vector3.zero;
        /// <summary>
        /// Each side is 100 smaller than the screen size; x and y are reset every frame to 50 in
        /// from the player-centred half-screen box.
        /// </summary>
        Rect rect = new Rect(0f, 0f, FScene.w-100f, FScene.h - 100f);
        Vector2 endpoint = Vector2.zero;
        Vector2 showpoint = Vector2.zero;
        /// <summary>
        /// Degrees per radian, used to turn the Atan2 result into a Z rotation.
        /// </summary>
        static float piangle = 57.295776f;
        public override void Update(float deltaTime)
        {
            if (item == null) return;
            if (go == null) return;
            float topxx = item.go.transform.position.x - BattleManager.instance.player.go.transform.position.x;
            float topyy = item.go.transform.position.y - BattleManager.instance.player.go.transform.position.y;
            // The item counts as outside when either axis exceeds the half-screen distance.
            bool changeV3 = false;
            if (topxx < -FScene.halfw)
            {
                changeV3 = true;
            }
            else if (topxx > FScene.halfw)
            {
                changeV3 = true;
            }
            else if (topyy < -FScene.halfh)
            {
                changeV3 = true;
            }
            else if (topyy > FScene.halfh)
            {
                changeV3 = true;
            }
            if (changeV3)
            {
                float bangle = Mathf.Atan2(topyy, topxx);
                rect.x = BattleManager.instance.player.go.transform.position.x- FScene.halfw + 50f;
                rect.y = BattleManager.instance.player.go.transform.position.y- FScene.halfh + 50f;
                endpoint.x = item.go.transform.position.x;
                endpoint.y = item.go.transform.position.y;
                showpoint = getIntersectPoint(rect, endpoint);
                // Offset from the item to the border point, stored as the indicator's local
                // position.
                v3.x = showpoint.x - item.go.transform.position.x;
                v3.y = showpoint.y - item.go.transform.position.y;
                go.transform.localPosition = v3;
                go.transform.rotation = Quaternion.Euler(0f, 0f, bangle * piangle);
            }
            else
            {
                v3.x = 0f;
                v3.y = 40f;
                go.transform.localPosition = v3;
                go.transform.rotation = Quaternion.Euler(0f, 0f, -90f);
            }
        }
        /// <summary>
        /// Returns the point where the line from the rectangle's centre toward endPoint leaves the
        /// rectangle. a1 is that line's slope magnitude and a2 the rectangle's diagonal slope. When
        /// a1 &lt;= a2 the exit lies on a left or right side; otherwise it lies on the top or
        /// bottom.
        /// </summary>
        Vector2 getIntersectPoint(Rect fromNode, Vector2 endPoint)
        {
            float w = fromNode.x + fromNode.width * 0.5f;
            float h = fromNode.y + fromNode.height * 0.5f;
            float cx = endPoint.x;
            float cy = endPoint.y;
            float halfdw = fromNode.width * 0.5f;
            float halfdh = fromNode.height * 0.5f;
            float hwdis = Mathf.Abs(w - cx);
            float hhdis = Mathf.Abs(h - cy);
            float a1 = hhdis / hwdis;
            float a2 = fromNode.height / fromNode.width;
            //矩形中心点和另一个点的连线方程k和n->y=k*x+n;
            Vector2 lineToPoint = Vector2.zero;
            // Axis-aligned cases come first; the quadrant checks below need both coordinates to
            // differ, so they never overwrite these, and an endPoint at the centre returns (0,0).
            if (h == cy && w < cx)
            {
                lineToPoint = new Vector2(w + halfdw, h);
            }
            else if (h == cy && w > cx)
            {
                lineToPoint = new Vector2(w - halfdw, h);
            }
            else if (w == cx && h < cy)
            {
                lineToPoint = new Vector2(w, h + halfdh);
            }
            else if (w == cx && h > cy)
            {
                lineToPoint = new Vector2(w, h - halfdh);
            }
            if (w > cx && h < cy)
            {
                if (a2 >= a1)
                {
                    lineToPoint = new Vector2(w - halfdw, h + a1 * halfdw);
                }
                else
                {
                    lineToPoint = new Vector2(w - hwdis / hhdis * halfdh, h + halfdh);
                }
            }
            else if (w < cx && h < cy)
            {
                // Example: rect (0,0,200,100) has centre (100,50). endPoint (400,100) gives a1 ≈
                // 0.17 < a2 = 0.5, so the side branch returns (200, 66.7). endPoint (150,250)
                // gives a1 = 4, so the top branch returns (112.5, 100).
                if (a2 >= a1)
                {
                    lineToPoint = new Vector2(w + halfdw, h + a1 * halfdw);
                }
                else
                {
                    lineToPoint = new Vector2(w + hwdis / hhdis * halfdh, h + halfdh);
                }
            }
            else if (w < cx && h > cy)
            {
                if (a2 >= a1)
                {
                    lineToPoint = new Vector2(w + halfdw, h - a1 * halfdw);
                }
                else
                {
                    lineToPoint = new Vector2(w + hwdis / hhdis * halfdh, h - halfdh);
                }
            }
            else if (w > cx && h > cy)
            {
                if (a2 >= a1)
                {
                    lineToPoint = new Vector2(w - halfdw, h - a1 * halfdw);
                }
                else
                {
                    lineToPoint = new Vector2(w - hwdis / hhdis * halfdh, h - halfdh);
                }
            }
            return lineToPoint;
        }
    }
}
