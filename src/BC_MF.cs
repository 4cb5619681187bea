/*
 * Timing and layer settings for a spawner component. init derives gap from table.Speed and parses
 * table.MLayer into layerlist, and getLayer hands those layers out. available checks the game
 * clock and the spawn count against the table. It detaches the component once the time window has
 * passed or the count is reached.
 */
using System.Collections.Generic;
using UnityEngine;

namespace hotfix
{
    /// <summary>
    /// 怪物第二层工厂，每个对象每隔N秒刷一个怪
    /// </summary>
    public class BC_MF : BCom
    {
        public Table_MonsterFactory table;
        public float gap = 1f;
        public float time = 0f;
        public int count = 0;

        public List<int> layerlist = new List<int>();
        public int indexlayer = 0;
        public int getLayer()
        {
            // With several entries the index advances before reading, so [1,3,5] yields 3, 5, 1,
            // 3…; an empty list gives 1.
            if (layerlist.Count == 1)
            {
                return layerlist[0];
            }
            else if (layerlist.Count > 1)
            {
                indexlayer++;
                if (indexlayer >= layerlist.Count) indexlayer = 0;
                return layerlist[indexlayer];
            }
            return 1;
        }

        public virtual void init()
        {
            // Scaled by 0.001, so Speed 1500 gives a gap of 1.5.
            gap = table.Speed * 0.001f;
            if (table.MLayer == "")
            {
                layerlist.Add(1);
            }
            else
            {
                // Pieces are split on '|'; Convert.ToInt32 throws on a non-numeric piece, and a
                // second init call appends the layers again.
                string[] a = table.MLayer.Split('|');
                for(int i = 0; i < a.Length; i++)
                {
                    layerlist.Add(System.Convert.ToInt32(a[i]));
                }
            }
        }

        protected bool available()
        {
            // Returns false only when not won, gametime is within Time1..Time2 inclusive, and
            // count is below table.Count.
            if (BattleManager.instance.info.win) return true;
            if (BattleManager.instance.info.gametime < table.Time1)
            {
                return true;
            }
            else if (BattleManager.instance.info.gametime > table.Time2)
            {
                bgo.removeCom(this);
                return true;
            }
            else if (count >= table.Count)
            {
                bgo.removeCom(this);
                return true;
            }
            return false;
        }
    }
}
