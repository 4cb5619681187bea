using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace hotfix
{
	/// <summary>
	/// A hero's gear: a tab per owned hero (Ctrl_EquipJobNode) and the hero's nine slots
	/// (Ctrl_EquipNode, named Equip1..Equip9); a slot opens Ctrl_EquipContrast for it.
	/// </summary>
	public class Ctrl_Equip : ViewBase
	{
		public static Ctrl_Equip instance;
		/// <summary>Where it was opened from: 1 the home (starts at the first hero), 2 Ctrl_Job (starts at GData.useRole); close goes back there.</summary>
		public static int openType = 1;
		/// <summary>Table_Equip.Type of each slot: helmet, weapon, armour, legs, belt, necklace, shoes and two rings.</summary>
		static readonly int[] slotTypes = { 1, 2, 3, 4, 5, 6, 7, 8, 8 };

		public Transform JobGroup { get; set; }
		public Transform EquipGroup { get; set; }
		public Button ButtonDir { get; set; }
		public Button Buttonclose { get; set; }

		List<Ctrl_EquipJobNode> joblist = new List<Ctrl_EquipJobNode>();
		List<Ctrl_EquipNode> equiplist = new List<Ctrl_EquipNode>();
		SData_Player player;

		public override void init()
		{
			layer = 3;
			name = "Ctrl_Equip";
			bag = "viewequip";
			prefab = "View_Equip";
		}

		protected override void Start()
		{
			instance = this;
			Buttonclose.onClick.AddListener(closeclick);
			ButtonDir.onClick.AddListener(dirclick);
			for (int i = 0; i < slotTypes.Length; i++)
			{
				GameObject cell = Res.getGameObject("viewequip", "View_EquipNode");
				cell.name = "Equip" + (i + 1);
				cell.transform.SetParent(EquipGroup);
				cell.transform.localScale = Vector3.one;
				Ctrl_EquipNode node = new Ctrl_EquipNode();
				node.Start(cell, slotTypes[i], i + 1, equipclick);
				equiplist.Add(node);
			}
		}

		/// <summary>Rebuilds the tabs for the owned heroes and picks the starting hero.</summary>
		protected override void onOpen()
		{
			for (int i = 0; i < joblist.Count; i++) joblist[i].Destroy();
			joblist.Clear();
			for (int i = 0; i < GData.playerlist.Count; i++)
			{
				GameObject go = Res.getGameObject("viewequip", "View_EquipJobNode");
				go.name = "Job" + GData.playerlist[i].TID;
				go.transform.SetParent(JobGroup);
				go.transform.localScale = Vector3.one;
				Ctrl_EquipJobNode node = new Ctrl_EquipJobNode();
				node.Start(go, jobclick);
				node.setData(GData.playerlist[i]);
				joblist.Add(node);
			}
			player = null;
			if (openType == 2 && GData.useRole != null) player = GData.GetPlayer(GData.useRole.UID);
			if (player == null && GData.playerlist.Count > 0) player = GData.playerlist[0];
			changeData();
		}

		/// <summary>Shows the chosen hero's gear and the red dots again (after Ctrl_EquipContrast).</summary>
		public void changeData()
		{
			if (player == null) return;
			for (int i = 0; i < joblist.Count; i++)
			{
				joblist[i].setXZ(player.TID);
				joblist[i].changeHongDian();
			}
			for (int i = 0; i < equiplist.Count; i++)
			{
				equiplist[i].setDataID(player.equiplist[i]);
				equiplist[i].changeHongDian(player);
			}
		}

		void jobclick(SData_Player data)
		{
			player = data;
			changeData();
		}

		void equipclick(int type, int pos, SData_Equip data)
		{
			FSound.playSound("sound", "soundbtn1");
			GData.equip = data;
			GData.equipType = type;
			GData.equippos = pos;
			GData.equipJobUID = player.UID;
			GData.equipJobTID = player.TID;
			FView.open("Ctrl_EquipContrast");
		}

		void dirclick()
		{
			FSound.playSound("sound", "soundbtn1");
			FView.open("Ctrl_EquipPropertyDir");
		}

		void closeclick()
		{
			FSound.playSound("sound", "soundbtn1");
			close();
			FView.open(openType == 2 ? "Ctrl_Job" : "Ctrl_Home");
		}
	}
}
