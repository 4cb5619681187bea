/*
 * Drives one job slot's UI from a Table_Employ row and an optional SData_Employ record. Start
 * wires the three buttons to the owner's callback, so it runs before anything else. setData,
 * startEmploy and endEmploy change the record and then call formatUI, which rebuilds the buttons,
 * the state text and the working hero's icon from it. startEmploy and endEmploy write into data,
 * so they need a slot whose record was already set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace hotfix
{
	/// <summary>
	/// One job slot of Ctrl_Employ: its Table_Employ row and the account's SData_Employ (null = not
	/// opened, shown locked). The callback's int is 1 (choose a hero), 2 (end), 3 (end after an ad).
	/// </summary>
	public class Ctrl_EmployNode
	{
		public int tid;
		public Table_Employ table;
		public SData_Employ data;
		public GameObject go;
		private Action<Ctrl_EmployNode, int> callback;
		private GameObject heroicon;

		public Text Textname { get; set; }
		public Text TextDescribe { get; set; }
		public Text Textwage { get; set; }
		public Text Textneed { get; set; }
		public Text Textstate { get; set; }
		public GameObject IconGroup { get; set; }
		public GameObject HeroGroup { get; set; }
		public GameObject Imagelock { get; set; }
		public GameObject View_HongDian { get; set; }
		public Button Buttonhero { get; set; }
		public Button Buttonend { get; set; }
		public Button Buttonad { get; set; }

		public void Start(GameObject go, Action<Ctrl_EmployNode, int> callback)
		{
			this.go = go;
			this.callback = callback;
			FC.UIFormat(this, go);
			Buttonhero.onClick.AddListener(() => nodeclick(1));
			Buttonend.onClick.AddListener(() => nodeclick(2));
			Buttonad.onClick.AddListener(() => nodeclick(3));
		}

		public void setTable(Table_Employ table)
		{
			this.table = table;
			this.tid = table.ID;
			go.name = "EmployNode" + tid;
			Textname.text = table.Name;
			TextDescribe.text = table.Describe;
			Textwage.text = "工资:" + table.Gold;
			Textneed.text = "装备等级:" + table.EquipNeed;
			// The slot icon goes under IconGroup at zero offset and unit scale; when Res returns
			// null the slot simply shows no icon.
			GameObject icon = Res.getGameObject("viewemploy", table.Icon);
			if (icon != null)
			{
				icon.transform.SetParent(IconGroup.transform);
				icon.transform.localPosition = Vector3.zero;
				icon.transform.localScale = Vector3.one;
			}
		}

		public void setData(SData_Employ data)
		{
			this.data = data;
			formatUI();
		}

		/// <summary>The hero of that UID went to work here.</summary>
		public void startEmploy(int playeruid)
		{
			data.working = 1;
			data.PlayerID = playeruid;
			formatUI();
		}

		public void endEmploy()
		{
			data.working = 0;
			data.PlayerID = 0;
			formatUI();
		}

		/// <summary>Each frame: the red dot follows the free heroes, which other slots change.</summary>
		public void Update()
		{
			View_HongDian.SetActive(data != null && Logic_HongDian.EmployNode(data));
		}

		void formatUI()
		{
			// A null record means locked, with only the lock image shown. An open idle slot shows
			// the hero button, and a working slot shows the end and ad buttons instead.
			bool open = data != null;
			bool working = open && data.working > 0;
			Imagelock.SetActive(!open);
			Buttonhero.gameObject.SetActive(open && !working);
			Buttonend.gameObject.SetActive(working);
			Buttonad.gameObject.SetActive(working);
			// The previous hero icon is destroyed first, so repeated formatUI calls leave at most
			// one icon under HeroGroup.
			if (heroicon != null)
				UnityEngine.Object.Destroy(heroicon);
			heroicon = null;
			Textstate.text = "";
			// If the working uid is no longer in GData.playerlist, player is null and the slot
			// shows empty state text and no icon.
			SData_Player player = working ? GData.GetPlayer(data.PlayerID) : null;
			if (player != null)
			{
				player.initTable();
				Textstate.text = player.table.Name + " 打工中";
				heroicon = Res.getGameObject("viewjob", player.table.Icon);
				if (heroicon != null)
				{
					heroicon.transform.SetParent(HeroGroup.transform);
					heroicon.transform.localPosition = Vector3.zero;
					heroicon.transform.localScale = Vector3.one;
				}
			}
			// Sets the red dot right away instead of waiting for the next frame.
			Update();
		}

		void nodeclick(int value)
		{
			FSound.playSound("sound", "soundbtn1");
			if (callback != null)
				callback(this, value);
		}
	}
}
