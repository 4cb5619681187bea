/*
 * Indexes dropped items in a spatial grid so that only items near a point are pulled toward it.
 * Each position is scaled by NodeSizeValue and floored to a cell, and that cell's "x_y" string
 * serves both as the dictionary key and as the item's mkey. count tracks registered items across
 * add, remove and destroy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace hotfix
{
    public class BattleItemManager
    {
        //每平方米查找距离
        public static float NodeSize = 100f;
        //每平方米查找距离
        public static float NodeSizeValue = 0.01f;

        public static int count = 0;

        static Dictionary<string, List<BC_Item>> dlist = new Dictionary<string, List<BC_Item>>();

        public static void addItem(BC_Item item)
        {
            // With NodeSizeValue 0.01, x 250 gives floor(2.5) = 2 and y -30 gives floor(-0.3) =
            // -1, so the key is "2_-1".
            float ix = Mathf.Floor(item.go.transform.position.x * NodeSizeValue);
            float iy = Mathf.Floor(item.go.transform.position.y * NodeSizeValue);

            // removeItem finds the item through this stored mkey, not through its current
            // position.
            item.mkey = ix.ToString() + "_" + iy.ToString();
            if (dlist.ContainsKey(item.mkey))
            {
                dlist[item.mkey].Add(item);
            }
            else
            {
                dlist[item.mkey] = new List<BC_Item>();
                dlist[item.mkey].Add(item);
            }
            count++;
        }

        public static void removeItem(BC_Item item)
        {
            if (dlist.ContainsKey(item.mkey))
            {
                dlist[item.mkey].Remove(item);
                // count drops whenever the key exists, even if the item was not in that list.
                count--;
            }
        }

        public static void destroy()
        {
            dlist.Clear();
            count = 0;
        }

        public static void absorbItem(Vector3 v3, float absorbDis)
        {
            float ix = Mathf.Floor(v3.x * NodeSizeValue);
            float iy = Mathf.Floor(v3.y * NodeSizeValue);
            float ox;
            float oy;
            string key;
            // Checks the 3 by 3 block of cells around the point: j / 3 gives x offsets -1, 0, 1
            // and j % 3 gives y offsets -1, 0, 1. For example, j = 5 is cell (ix, iy + 1).
            for (int j = 0; j < 9; j++)
            {
                ox = ix - 1 + j / 3;
                oy = iy - 1 + j % 3;
                key = ox.ToString() + "_" + oy.ToString();
                if (dlist.ContainsKey(key))
                {
                    List<BC_Item> list = dlist[key];
                    for (int i = 0; i < list.Count; i++)
                    {
                        // Each item in these cells is given the target point and absorbDis.
                        list[i].absorbToPos(v3, absorbDis);
                    }
                }
            }
        }

        /// <summary>
        /// Calls changeOpenabsorb on every registered item, whatever its position.
        /// </summary>
        public static void openabsorbAll()
        {
            var keys = dlist.Keys;
            foreach (var item in dlist)
            {
                openabsorbList(item.Value);
            }
        }
        internal static void openabsorbList(List<BC_Item> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                list[i].changeOpenabsorb();
            }
        }
    }
}
