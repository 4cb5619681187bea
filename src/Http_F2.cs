/*
 * Works like Http_F1, but leaves Http.sid unchanged when the reply has no sid.
 */
using LitJson;
using UnityEngine;

namespace hotfix
{
    class Http_F2 : HttpBase
    {
        public override void Analysis(int t, JsonData value, WWWForm from)
        {
            if (value.ContainsKey("sid"))
            {
                Http.sid = value["sid"].ToString();
            }
        }
    }
}
