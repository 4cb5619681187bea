/*
 * Makes an item blink as it nears expiry. formatCom collects every SpriteRenderer on the item and
 * its descendants. Update waits until item.time is within flickerTime of table.MaxTime. It then
 * ping-pongs alpha between 0 and 1 and writes it to every collected renderer.
 */
using System.Collections.Generic;
using UnityEngine;

namespace hotfix
{
    public class BC_ItemFlicker : BCom
    {
        public BC_Item item;
        /// <summary>
        /// Same millisecond unit as item.time, so 4000 starts blinking 4 s before MaxTime.
        /// </summary>
        public float flickerTime = 4000;
        List<SpriteRenderer> srlist;
        float a = 1f;
        /// <summary>
        /// Alpha change per second; at 4, a full fade from 1 to 0 takes 0.25 s before reversing.
        /// </summary>
        float speed = -4;
        bool isopen=false;

        Color color = new Color(1f, 1f, 1f, 1f);
        public void formatCom()
        {
            srlist = getAllSpriteRenderer(item.go);
        }
        List<SpriteRenderer> getAllSpriteRenderer(GameObject go)
        {
            List<SpriteRenderer> list1 = new List<SpriteRenderer>();
            List<Transform> list = new List<Transform>();
            list.Add(go.transform);
            getChild(go.transform, ref list);
            SpriteRenderer sr;
            for (int i = 0; i < list.Count; i++)
            {
                sr = list[i].GetComponent<SpriteRenderer>();
                if (sr != null) list1.Add(sr);
            }
            return list1;
        }
        /// <summary>
        /// Depth-first recursion: each child is added before its own children, so the list runs
        /// parent first, then subtree.
        /// </summary>
        static void getChild(Transform t, ref List<Transform> list)
        {
            int count = t.childCount;
            for (int i = 0; i < count; i++)
            {
                list.Add(t.GetChild(i));
                getChild(t.GetChild(i), ref list);
            }
        }
        public override void Update(float deltaTime)
        {
            if (isopen)
            {
                a += speed * deltaTime;
                if (a > 1f)
                {
                    speed = -speed;
                    a = 1f;
                }
                else if (a < 0f)
                {
                    speed = -speed;
                    a = 0f;
                }
                color.a = a;
                if (srlist != null)
                {
                    for (int i = 0; i < srlist.Count; i++)
                    {
                        // The color is white with the new alpha, so any tint the renderers had is
                        // replaced.
                        srlist[i].color = color;
                    }
                }
            }
            else
            {
                if (item.time >= item.table.MaxTime - flickerTime)
                {
                    isopen = true;
                }
            }
        }
    }
}
