using System.Collections.Generic;
using UnityEngine;

namespace hotfix
{
	/// <summary>The event types of the new-player tasks (Table_NewPlayerReward.Type).</summary>
	public class NewPlayerMissionRewardList
	{
		public enum EventType
		{
			killboss = 1,
			equiplv = 2,
			passmap = 3,
			skillupgrade = 4,
			passanymap = 5,
			unlockhero = 6,
			passmapwithhero = 7,
		}
	}

	/// <summary>
	/// New-player task progress. An event of type N with values counts for every undone task of
	/// Type N whose Param ("" = any, else "a|b") starts the values: +1, or for type 2 (a gear
	/// level) the last value when higher. When a task moves, 1402 tells the server, which keeps the
	/// progress and answers the task lists. Before the tasks are known (empty list) the server decides.
	/// </summary>
	public class Logic_NewPlayerReward
	{
		public static void changeEvent(NewPlayerMissionRewardList.EventType type, List<int> values)
		{
			changeEvent((int)type, values);
		}

		public static void changeEvent(int type, List<int> values)
		{
			bool changed = GData.nprlist.Count == 0;
			for (int i = 0; i < GData.nprlist.Count; i++)
			{
				SData_NewPlayerReward task = GData.nprlist[i];
				Table_NewPlayerReward table = TableData.getTableData(TableNames.Table_NewPlayerReward, task.ID) as Table_NewPlayerReward;
				if (table == null || task.done > 0 || table.Type != type || !fits(table.Param, values)) continue;
				int progress = task.progress + 1;
				if (type == 2) progress = values.Count > 0 && values[values.Count - 1] > task.progress ? values[values.Count - 1] : task.progress;
				if (progress == task.progress) continue;
				task.progress = progress;
				if (task.progress >= table.Jindu) task.done = 1;
				changed = true;
			}
			if (!changed) return;
			WWWForm form = new WWWForm();
			form.AddField("event", type);
			form.AddField("values", string.Join("|", values));
			// Several events can come in one frame (a won battle sends 3, 5 and 7), so always send.
			Http.send(1402, form, null, 3);
		}

		static bool fits(string param, List<int> values)
		{
			string[] ids = (param ?? "").Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
			if (ids.Length > values.Count) return false;
			for (int i = 0; i < ids.Length; i++)
			{
				if (ids[i] != values[i].ToString()) return false;
			}
			return true;
		}
	}
}
