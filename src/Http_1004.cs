/*
 * Reads the reply's List1 array when present, storing its first element as the user's energy and
 * its second as etime, both parsed to int; without List1 nothing changes.
 */
using System;
using LitJson;
using UnityEngine;

namespace hotfix
{
    public class Http_1004 : HttpBase
    {
        public override void Analysis(int t, JsonData value, WWWForm from)
        {
            if (value.ContainsKey("List1"))
            {
                JsonData list1 = value["List1"];

                GData.user.energy = Convert.ToInt32(list1[0].ToString());
                GData.user.etime = Convert.ToInt32(list1[1].ToString());
            }
        }
    }
}
