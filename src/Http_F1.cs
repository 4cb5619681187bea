/*
 * Stores the reply's sid in Http.sid, which HttpNode sends as the sid header on later requests.
 */
using LitJson;
using UnityEngine;

namespace hotfix
{
    class Http_F1 : HttpBase
    {
        public override void Analysis(int t, JsonData value, WWWForm from)
        {
            Http.sid = value["sid"].ToString();
        }
    }
}
