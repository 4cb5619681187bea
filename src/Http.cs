/*
 * Sends numbered requests to one server URL, keeps a list of requests still waiting for a reply,
 * and runs a registry of listeners by key. send looks for a pending HttpNode with the same number.
 * Depending on the type argument, it then sends again, drops the call, or marks the old node
 * invalid before sending. createSend records the node in nodes before HttpNode.send starts it, and
 * the node removes itself once its reply arrives. init must set url before any send, since every
 * request posts to it. Listeners added with on are called by emit in the order they were added.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Networking;
using LitJson;

namespace hotfix
{
    public class Http
    {
        public static string url = "";
        public static string sid = "";
        /// <summary>
        /// Minimum seconds of Time.time between two type 0 sends of the same number.
        /// </summary>
        public static float gap = 0.5f;

        /// <summary>
        /// Holds requests sent and not yet answered, since HttpNode removes itself after its reply,
        /// so a match here means a request is in flight.
        /// </summary>
        public static List<HttpNode> nodes = new List<HttpNode>();

        public static void init(string serverurl)
        {
            url = serverurl;
           
            HttpDecoding.init();
        }

        public static void send(int t, WWWForm data = null, Action<int, JsonData> call = null, int type = 0)
        {
            List<HttpNode> templist = new List<HttpNode>();
            // Stops at the first match, so templist holds at most one node.
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].t == t)
                {
                    templist.Add(nodes[i]);
                    break;
                }
            }
            if (templist.Count > 0)
            {
                switch (type)
                {
                    case 0:
                        // Example: with gap 0.5, a node created at time 10.0 and a call at 10.3
                        // gives 0.3, so nothing is sent; at 10.6 a second request goes out.
                        if (Time.time - templist[0].time > gap)
                        {
                            createSend(t, data, call);
                        }
                        break;
                    // Type 1 drops the call while a request with this number is pending; any type
                    // outside 0 to 3 matches no case and does the same.
                    case 1:
                        break;
                    case 2:
                        for (int i = 0; i < templist.Count; i++)
                        {
                            // The old node still completes and leaves nodes, but its reply is then
                            // ignored and its callback never runs.
                            templist[i].invalid = true;
                        }
                        createSend(t, data, call);
                        break;
                    case 3:
                        createSend(t, data, call);
                        break;
                }
            }
            else
            {
                createSend(t, data, call);
            }
        }

        private static void createSend(int t, WWWForm data = null, Action<int, JsonData> call = null)
        {
            HttpNode node = new HttpNode();
            node.t = t;
            node.time = Time.time;
            // Added before send so a later call in the same frame already sees this request as
            // pending.
            nodes.Add(node);
            node.send(data, call);
        }

        #region event
        private static Dictionary<string, List<HttpEventNode>> events = new Dictionary<string, List<HttpEventNode>>();
        public static void on(string key, Action<int, JsonData> call)
        {

            HttpEventNode node = new HttpEventNode();
            node.action = call;

            if (events.ContainsKey(key))
            {
                // Duplicates are allowed; a delegate added twice runs twice per emit.
                events[key].Add(node);
            }
            else
            {
                events[key] = new List<HttpEventNode>();
                events[key].Add(node);
            }
        }

        public static void off(string key, Action<int, JsonData> call)
        {
            if (events.ContainsKey(key))
            {
                List<HttpEventNode> list1 = events[key];
                for (int i = 0; i < list1.Count; i++)
                {
                    // Removes only the first entry holding an equal delegate.
                    if (list1[i].action == call)
                    {
                        list1.RemoveAt(i);
                        break;
                    }
                }
            }
        }
        public static void offall(string key)
        {
            events.Remove(key);
        }

        public static void emit(string key, int ret, JsonData data)
        {
            // A key with no listeners is ignored.
            if (events.ContainsKey(key))
            {
                List<HttpEventNode> list1 = events[key];
                for (int i = 0; i < list1.Count; i++)
                {
                    list1[i].action(ret, data);
                }
            }
        }
        #endregion
    }
}
