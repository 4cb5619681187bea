/*
 * Shows a countdown above an item. For downcd seconds nothing is shown. Then a SceneTimeCD prefab
 * is attached 25 units above the item, and its first child's sprite shows the remaining downtime.
 * When downtime drops below zero, that object is destroyed and the component goes idle.
 */
using UnityEngine;

namespace hotfix
{
    public class BC_ItemDJS : BCom
    {
        public BC_Item item;
        public float downtime = 9;
        public float downcd = 20;
        bool isremove = false;
        GameObject go;
        SpriteRenderer sr;
        int state = 1;
        public void formatCom()
        {
        }
        public override void Update(float deltaTime)
        {
            if (isremove) return;

            if (state == 1)
            {
                downcd -= deltaTime;
                if (downcd < 0) {
                    createDJSGO();
                    state = 2;
                }
            }
            else if (state == 2)
            {
                downtime -= deltaTime;
                // Ceil rounds up, so 3.2 s left shows sprite "4"; anything above 9 is capped to
                // "9".
                int a = (int)Mathf.Ceil(downtime);
                if (a > 9) a = 9;

                sr.sprite = Res.getSprite("ysitem", a.ToString());
                if (downtime < 0)
                {
                    Object.Destroy(go);
                    isremove = true;
                }
            }
        }
        void createDJSGO()
        {
            go = Res.getGameObject("ysitem", "SceneTimeCD");
            go.transform.SetParent(item.go.transform);
            go.transform.localPosition = new Vector3(0f, 25f, 0f);
            go.transform.localScale = Vector3.one;
            sr = go.transform.GetChild(0).GetComponent<SpriteRenderer>();
        }
    }
}
