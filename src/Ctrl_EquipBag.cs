using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace hotfix
{
	/// <summary>
	/// A grid of equipment cells (Ctrl_EquipNode, viewequip/View_EquipNode) under the node Content
	/// of the given object; the node ImageXZ frames the picked item and Textsld, where present,
	/// shows the mastery a won battle brought. Clicking an item picks it and calls back.
	/// </summary>
	public class Ctrl_EquipBag
	{
		public GameObject go;
		public Transform Content { get; set; }
		public GameObject ImageXZ { get; set; }
		public Text Textsld { get; set; }

		Action<SData_Equip> callback;
		List<Ctrl_EquipNode> nodelist = new List<Ctrl_EquipNode>();
		List<SData_Equip> datalist = new List<SData_Equip>();

		public void Start(GameObject go, Action<SData_Equip> callback)
		{
			this.go = go;
			this.callback = callback;
			FC.UIFormat(this, go);
		}

		/// <summary>The bag: the first bagSize items of GData.equiplist.</summary>
		public void SetBagData()
		{
			int n = Math.Min(GData.equiplist.Count, GData.user.bagSize);
			setList(GData.equiplist.GetRange(0, n));
		}

		/// <summary>The temporary bag: the items past bagSize.</summary>
		public void setLingshiData()
		{
			int n = Math.Min(GData.equiplist.Count, GData.user.bagSize);
			setList(GData.equiplist.GetRange(n, GData.equiplist.Count - n));
		}

		/// <summary>The items of slot type that the hero playeruid does not wear; they count as seen by that hero.</summary>
		public void setData(int type, int playeruid)
		{
			SData_Player player = GData.GetPlayer(playeruid);
			List<SData_Equip> list = new List<SData_Equip>();
			foreach (SData_Equip equip in GData.equiplist)
			{
				if (equip.table == null || equip.table.Type != type) continue;
				if (player != null && player.equiplist.Contains(equip.UID)) continue;
				if (!equip.playersee(playeruid)) equip.seelist.Add(playeruid);
				list.Add(equip);
			}
			setList(list);
		}

		/// <summary>The items picked up in the running battle.</summary>
		public void battleGetEquip(List<SData_Equip> list)
		{
			setList(list);
		}

		/// <summary>The items a won battle brought, with the mastery sld it gave the hero.</summary>
		public void battleWinGetEquip(List<SData_Equip> list, int sld)
		{
			setList(list);
			if (Textsld != null) Textsld.text = "+" + sld.ToString();
		}

		/// <summary>Frames the cell of equip, or hides the frame for null or an item not listed.</summary>
		public void selectEquip(SData_Equip equip)
		{
			int i = equip == null ? -1 : datalist.IndexOf(equip);
			if (ImageXZ == null) return;
			ImageXZ.SetActive(i >= 0);
			if (i >= 0) ImageXZ.transform.SetParent(nodelist[i].go.transform);
		}

		/// <summary>One cell per item, named "equip" + its uid; cells left over are hidden. The pick is dropped.</summary>
		void setList(List<SData_Equip> list)
		{
			datalist = new List<SData_Equip>(list);
			selectEquip(null);
			for (int i = nodelist.Count; i < datalist.Count; i++)
			{
				Ctrl_EquipNode node = new Ctrl_EquipNode();
				GameObject cell = Res.getGameObject("viewequip", "View_EquipNode");
				cell.transform.SetParent(Content);
				cell.transform.localScale = Vector3.one;
				node.Start(cell, 0, i + 1, nodeclick);
				nodelist.Add(node);
			}
			for (int i = 0; i < nodelist.Count; i++)
			{
				nodelist[i].go.SetActive(i < datalist.Count);
				if (i >= datalist.Count) continue;
				datalist[i].initTable();
				nodelist[i].go.name = "equip" + datalist[i].UID;
				nodelist[i].setData(datalist[i]);
				nodelist[i].View_HongDian.SetActive(false);
			}
		}

		void nodeclick(int type, int pos, SData_Equip data)
		{
			if (data == null) return;
			FSound.playSound("sound", "soundbtn1");
			selectEquip(data);
			if (callback != null) callback(data);
		}
	}
}
