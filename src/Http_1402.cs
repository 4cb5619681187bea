/*
 * Rebuilds two lists from the reply. NpTasks replaces GData.nprlist with rewards built by init
 * from each element, and NpTasks2 replaces GData.undoneNprlist with its elements as ints. Each key
 * is handled on its own: a missing key leaves its list untouched, and an empty array clears it.
 */
using System;
using LitJson;
using UnityEngine;

namespace hotfix
{
    public class Http_1402 : HttpBase
    {
        public override void Analysis(int t, JsonData value, WWWForm from)
        {
            if (value.ContainsKey("NpTasks"))
            {
                GData.nprlist.Clear();
                JsonData list1 = value["NpTasks"];
                for (int i = 0; i < list1.Count; i++)
                {
                    SData_NewPlayerReward snpr = new SData_NewPlayerReward();
                    snpr.init(list1[i]);
                    GData.nprlist.Add(snpr);
                }
            }
            if (value.ContainsKey("NpTasks2"))
            {
                GData.undoneNprlist.Clear();
                JsonData list2 = value["NpTasks2"];
                for (int i = 0; i < list2.Count; i++)
                {
                    GData.undoneNprlist.Add(Convert.ToInt32(list2[i].ToString()));
                }
            }
        }
    }
}
