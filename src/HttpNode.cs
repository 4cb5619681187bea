/*
 * Runs one request. send adds the number as form field t, keeps the form and callback, and starts
 * a coroutine that posts to Http.url with the sid header. When the reply arrives the node leaves
 * Http.nodes. An invalid node stops there, and an error is logged and warned. A success is parsed
 * as JSON, passed with the form to HttpDecoding.Analysis, and then handed to the callback.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using LitJson;
using System.Security.Cryptography;

namespace hotfix
{
    public class HttpNode
    {
        public int t = 0;
        public float time = 0.0f;

        public bool invalid = false;

        private Action<int, JsonData> callback = null;
        public void send(WWWForm data = null, Action<int, JsonData> call = null)
        {
            if (data == null)
                data = new WWWForm();
            data.AddField("t", t);

            this.from = data;
            this.callback = call;

            ILManager.Instance.DoCoroutine(Coroutine(data));
        }

        IEnumerator Coroutine(WWWForm data)
        {
            // The number also goes in the query string, so t 1004 posts to Http.url followed by
            // "?1004".
            UnityWebRequest request = UnityWebRequest.Post(Http.url + "?" + this.t.ToString(), data);
            request.SetRequestHeader("sid", Http.sid);

            yield return request.SendWebRequest();
            // Removed on every outcome, so Http.send no longer counts this number as pending.
            Http.nodes.Remove(this);
            if (invalid)
            {
                this.callback = null;
                this.from = null;
                request.Dispose();
                yield break;
            }

            if (request.isHttpError || request.isNetworkError)
            {
                FC.log((int)color.red, "error:" + request.error);
                MsgManager.WarnHttpLink(true);
            }
            else
            {
                string result = request.downloadHandler.text;
                JsonData jsondata = JsonMapper.ToObject(result);
                HttpDecoding.Analysis(this.t, jsondata, this.from);

                if (callback != null)
                {
                    // The callback gets ret as an int and only the data member, while Analysis
                    // received the whole reply.
                    this.callback(Convert.ToInt32(jsondata["ret"].ToString()), jsondata["data"]);
                }
            }

            this.callback = null;
            this.from = null;
            request.Dispose();
        }

        private WWWForm from;
    }

    public class HttpBase
    {
        /// <summary>
        /// Does nothing by default; subclasses override it to copy reply fields into game state.
        /// </summary>
        public virtual void Analysis(int t, JsonData value, WWWForm from)
        {
        }
    }

    public class HttpRewardDataNode
    {
        public int t;
        public WWWForm from;
        public List<SDataBase> itemList;
    }
}
