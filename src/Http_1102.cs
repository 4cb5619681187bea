/*
 * Copies the reply's RandomStr, when present, into GData.RandomStr as a string.
 */
using LitJson;
using UnityEngine;

namespace hotfix
{
    public class Http_1102 : HttpBase
    {
        public override void Analysis(int t, JsonData value, WWWForm from)
        {
            if (value.ContainsKey("RandomStr"))
            {
                GData.RandomStr = value["RandomStr"].ToString();
            }
        }
    }
}
