/*
 * Routes each server reply: Analysis reads ret and data, passes data on OK to the decoder
 * registered for the request number, then emits to the listeners whatever ret was. Http_1001
 * rebuilds the client's account from the login reply, and its read helper builds record lists that
 * other decoders reuse.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace hotfix
{
	/// <summary>
	/// Decodes every reply: a successful one goes through the decoder of its request number, then
	/// the listeners of "Http_" + number hear it. A closed server shows its notice.
	/// </summary>
	public class HttpDecoding
	{
		static Dictionary<int, HttpBase> decoders = new Dictionary<int, HttpBase>();

		/// <summary>
		/// Until init runs, decoders is empty and Analysis only emits. Numbers mapped to Http_Gold
		/// update just the gold total.
		/// </summary>
		public static void init()
		{
			decoders[-1] = new Http_F1();
			decoders[-2] = new Http_F2();
			decoders[1001] = new Http_1001();
			decoders[1004] = new Http_1004();
			decoders[1005] = new Http_1005();
			decoders[1102] = new Http_1102();
			decoders[1103] = new Http_1103();
			decoders[1601] = new Http_1601();
			decoders[1602] = new Http_Gold();
			decoders[1303] = new Http_Gold();
			decoders[1305] = new Http_Gold();
			decoders[1502] = new Http_Gold();
			decoders[1402] = new Http_1402();
		}

		public static void Analysis(int t, JsonData reply, WWWForm from)
		{
			int ret = Convert.ToInt32(reply["ret"].ToString());
			JsonData data = reply["data"];
			// A closed server skips decoding, but the emit below still runs.
			if (ret == (int)ERROR.SERVERCLOSE)
			{
				GData.serverclose = true;
				FView.open("Ctrl_ServerClose");
			}
			else if (ret == (int)ERROR.OK && decoders.ContainsKey(t))
			{
				decoders[t].Analysis(t, data, from);
			}
			Http.emit("Http_" + t, ret, data);
		}
	}

	/// <summary>The account after login: the user, heroes, equipment, maps, jobs and powers.</summary>
	public class Http_1001 : HttpBase
	{
		public override void Analysis(int t, JsonData value, WWWForm from)
		{
			GData.user = new SData_User();
			GData.user.init(value["user"]);
			GData.playerlist = read<SData_Player>(value, "playerlist");
			GData.equiplist = read<SData_Equip>(value, "equiplist");
			GData.maplist = read<SData_Map>(value, "maplist");
			GData.employlist = read<SData_Employ>(value, "employlist");
			// powerlist is refilled in place rather than replaced.
			GData.powerlist.Clear();
			JsonData powers = value["powerlist"];
			for (int i = 0; i < powers.Count; i++)
				GData.powerlist.Add(Convert.ToInt32(powers[i].ToString()));
			// Table links come after every list is assigned. Equipment links itself in
			// SData_Equip.init.
			GData.playerlist.ForEach(p => p.initTable());
			GData.maplist.ForEach(m => m.initTable());
			GData.employlist.ForEach(e => e.initTable());
		}

		/// <summary>
		/// Builds one new T per array element, each filled by its own init; an empty array gives an
		/// empty list.
		/// </summary>
		public static List<T> read<T>(JsonData value, string key) where T : SDataBase, new()
		{
			List<T> list = new List<T>();
			JsonData j = value[key];
			for (int i = 0; i < j.Count; i++)
			{
				T item = new T();
				item.init(j[i]);
				list.Add(item);
			}
			return list;
		}
	}
}
