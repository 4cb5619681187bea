/*
 * Handles List1 as Http_1004 does, and also lowers energyBuyCount by one for each reply that
 * carries List1; a reply without it changes nothing.
 */
using System;
using LitJson;
using UnityEngine;

namespace hotfix
{
    public class Http_1005 : HttpBase
    {
        public override void Analysis(int t, JsonData value, WWWForm from)
        {
            if (value.ContainsKey("List1"))
            {
                JsonData list1 = value["List1"];

                GData.user.energy = Convert.ToInt32(list1[0].ToString());
                GData.user.etime = Convert.ToInt32(list1[1].ToString());
                GData.user.energyBuyCount--;
            }
        }
    }
}
