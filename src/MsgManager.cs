/*
 * Keeps every on-screen message in static fields: any number of timed MsgNode toasts on the center
 * layer, and at most one network warning, one battle countdown and one scrolling text on
 * fixCenter. Each is built the same way: load a prefab from the viewmsg bag, call Start to bind
 * its Text, reparent it to a layer, then set its local position and scale. run must be called
 * every frame to count them down and destroy the expired ones.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace hotfix
{
	public class MsgManager
	{

		private static List<MsgNode>msgs = new List<MsgNode>();
		private static MsgBattle msgbattle;
		private static MsgHttp msghttp;
		private static MsgScrolltext msgst;

		public static void addMsg(string value)
		{
			MsgNode node = new MsgNode();
			GameObject go = Res.getGameObject("viewmsg","msgnode");
			node.Start(go);
			node.setText(value);
			ViewLayer vl = FView.getLayer(Layer.center);
			go.transform.SetParent(vl.go.transform);
			go.transform.localPosition = new Vector3(0,50,0);
			go.transform.localScale = Vector3.one;
			msgs.Add(node);
		}

		public static void WarnHttpLink (bool value)
		{
			if (value) {
				// The warning is never duplicated, and it is skipped while a countdown is shown or
				// GData.serverclose is set.
				if (msghttp == null && msgbattle == null && !GData.serverclose) {
					
					msghttp = new MsgHttp ();
					GameObject go = Res.getGameObject ("viewmsg", "warnhttp");
					msghttp.Start (go);
					ViewLayer vl = FView.getLayer (Layer.fixCenter);
					go.transform.SetParent (vl.go.transform);
					go.transform.localPosition = new Vector3 (0, 60, 0);
					go.transform.localScale = Vector3.one;
				}
			} else {
				if (msghttp != null) {
					msghttp.Destroy ();
					msghttp = null;
				}
			}
		}

		public static void WarnBattle(bool value,float time=15.9f)
		{
			// Both existing messages are destroyed first, so WarnBattle(false) clears the network
			// warning as well.
			if (msghttp != null) {
				msghttp.Destroy ();
				msghttp = null;
			}
			if (msgbattle != null) {
				msgbattle.Destroy ();
				msgbattle = null;
			}
			if (value) {

				msgbattle = new MsgBattle ();
				GameObject go = Res.getGameObject ("viewmsg", "warnbattle");
				// time is set before setText so the first text already shows the requested
				// seconds.
				msgbattle.time = time;
				msgbattle.Start (go);
				msgbattle.setText ();
				ViewLayer vl = FView.getLayer (Layer.fixCenter);
				go.transform.SetParent (vl.go.transform);
				go.transform.localPosition = new Vector3 (0, 80, 0);
				go.transform.localScale = Vector3.one;
			}
		}

		public static void ShowScrolltext(string value,float speed=70)
		{
			if (msgst != null) {
				msgst.Destroy();
				msgst = null;
			}
			msgst = new MsgScrolltext();
			GameObject go = Res.getGameObject("viewmsg","scrolltext");
			msgst.Start(go);
			msgst.setText(value,speed);
			ViewLayer vl = FView.getLayer(Layer.fixCenter);
			go.transform.SetParent(vl.go.transform);
			go.transform.localPosition = new Vector3(0,120,0);
			go.transform.localScale = Vector3.one;
		}

		public static void run(float deltaTime)
		{
			MsgNode node;
			// Walks backwards so removing an expired node does not skip the next one.
			for (int i = msgs.Count - 1; i >= 0; i--) {
				node = msgs [i];
				node.run (deltaTime);
				if (node.time <= 0) {
					node.Destroy ();
					msgs.Remove (node);
				}
			}

			if (msgbattle != null) {
				msgbattle.run(deltaTime);
				// The countdown is removed once fewer than one second remains.
				if(msgbattle.time<1){
					msgbattle.Destroy ();
					msgbattle = null;
				}
			}
			if(msgst!=null){
				msgst.run(deltaTime);
				if(msgst.canremove){
					msgst.Destroy();
					msgst = null;
				}
			}
			}
		}
	}
