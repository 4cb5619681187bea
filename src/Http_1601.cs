/*
 * Appends, rather than replaces, each AddPlayer element to GData.playerlist as a player set up by
 * init then initTable, and overwrites the user's gold with Gold when present.
 */
using System;
using LitJson;
using UnityEngine;

namespace hotfix
{
    public class Http_1601 : HttpBase
    {
        public override void Analysis(int t, JsonData value, WWWForm from)
        {
            if (value.ContainsKey("AddPlayer"))
            {
                JsonData list1 = value["AddPlayer"];
                for (int i = 0; i < list1.Count; i++)
                {
                    SData_Player player = new SData_Player();
                    player.init(list1[i]);
                    player.initTable();
                    GData.playerlist.Add(player);
                }
            }
            if (value.ContainsKey("Gold"))
                GData.user.gold = Convert.ToInt32(value["Gold"].ToString());
        }
    }
}
