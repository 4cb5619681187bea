/*
 * Object that follows the camera. initGO loads it under FScene.root at depth 1999, scaled by x and
 * y. moveCamera copies the camera's x and y and keeps that depth, so initGO must run first.
 */
using UnityEngine;

namespace hotfix
{
    public class BC_MapMask
    {
        public GameObject go;
        public Vector3 pos = new Vector3(0f, 0f, 1999f);
        public void initGO(float x,float y)
        {
            go = Res.getGameObject("ysscene", "mapmaskprefab");
            go.transform.SetParent(FScene.root.transform);
            go.transform.localPosition = pos;
            go.transform.localScale = new Vector3(x, y, 1f);
        }
        public void moveCamera(Vector3 camerapos)
        {
            pos.x = camerapos.x;
            pos.y = camerapos.y;
            go.transform.localPosition = pos;
        }
        public void destroy()
        {
            Object.Destroy(go);
        }
    }
}
