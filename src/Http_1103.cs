using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace hotfix
{
	/// <summary>
	/// The settlement of a run (1103): the account's gold, heroes, equipment, maps and jobs as the
	/// reply carries them; SLD pairs (hero uid, mastery gained) into newSLDlist; the maps and jobs it
	/// opened into newMaplist (marked new) and newEmploylist (and the jobs red dot).
	/// </summary>
	public class Http_1103 : HttpBase
	{
		public override void Analysis(int t, JsonData value, WWWForm from)
		{
			GData.user.gold = Convert.ToInt32(value["Gold"].ToString());
			GData.newSLDlist.Clear();
			for (int i = 0; i < value["SLD"].Count; i++)
				GData.newSLDlist.Add(Convert.ToInt32(value["SLD"][i].ToString()));
			if (value.ContainsKey("playerlist")) GData.playerlist = Http_1001.read<SData_Player>(value, "playerlist");
			if (value.ContainsKey("equiplist"))
			{
				// Which heroes have been shown an item is the client's own; it stays with the item.
				List<SData_Equip> old = GData.equiplist;
				GData.equiplist = Http_1001.read<SData_Equip>(value, "equiplist");
				foreach (SData_Equip e in GData.equiplist)
				{
					SData_Equip before = old.Find(x => x.UID == e.UID);
					if (before != null) e.seelist = before.seelist;
				}
			}
			if (value.ContainsKey("maplist")) GData.maplist = Http_1001.read<SData_Map>(value, "maplist");
			if (value.ContainsKey("employlist")) GData.employlist = Http_1001.read<SData_Employ>(value, "employlist");
			GData.playerlist.ForEach(p => p.initTable());
			GData.maplist.ForEach(m => m.initTable());
			GData.employlist.ForEach(e => e.initTable());
			foreach (SData_Map m in Http_1001.read<SData_Map>(value, "NewMaps"))
			{
				SData_Map map = GData.maplist.Find(x => x.UID == m.UID);
				if (map == null) continue;
				map.isNew = true;
				GData.newMaplist.Add(map);
			}
			foreach (SData_Employ e in Http_1001.read<SData_Employ>(value, "NewEmploys"))
			{
				SData_Employ employ = GData.employlist.Find(x => x.UID == e.UID);
				if (employ == null) continue;
				GData.newEmploylist.Add(employ);
				Logic_HongDian.newEmploy = true;
			}
		}
	}
}
