using System;
using LitJson;
using UnityEngine;

namespace hotfix
{
	/// <summary>Replies that carry "Gold" (the account's new total): it becomes GData.user.gold.</summary>
	public class Http_Gold : HttpBase
	{
		public override void Analysis(int t, JsonData value, WWWForm from)
		{
			if (value.ContainsKey("Gold"))
				GData.user.gold = Convert.ToInt32(value["Gold"].ToString());
		}
	}
}
