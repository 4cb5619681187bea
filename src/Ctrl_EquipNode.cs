/*
 * Shows one equipment slot of a player: the item icon, a frame chosen by color and the level, or
 * an empty look when the slot has no item. A click returns the slot's type, position and item to
 * the owner. pos is 1-based and indexes player.equiplist as pos - 1.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace hotfix
{
	public class Ctrl_EquipNode  {
		public GameObject go;
		public int type;
		public int pos = 1;

		public SData_Equip data;
		Action<int, int, SData_Equip> callback;

		public Ctrl_EquipNode() {
		}

        public Button Button1 { get; set; }
        public Image Imageback { get; set; }
        public Image ImageIcon { get; set; }
        public Image Imagebase { get; set; }
        public Text TextLv { get; set; }
        public GameObject View_HongDian { get; set; }
        public void Start (GameObject go,int type,int pos,Action<int, int, SData_Equip> callback) {
			this.go = go;
			this.type = type;
			this.pos = pos;
			this.callback = callback;

			FC.UIFormat (this, go);

			Imageback = Button1.GetComponent<Image> ();
			Button1.onClick.AddListener (nodeclick);
		}

		/// <summary>
		/// A uid of 0 means an empty slot; otherwise the item is looked up in GData and its table
		/// row is loaded.
		/// </summary>
		public void setDataID(int uid) {
			if (uid == 0) {
				data = null;
			} else {
				data = GData.GetEquip (uid);
			}
			if (data != null) data.initTable ();
			formatUI ();
		}

		/// <summary>
		/// Does not load the table row, so an item whose table is not yet loaded is drawn with the
		/// empty look.
		/// </summary>
		public void setData(SData_Equip data) {
			this.data = data;
			formatUI ();
		}

		private void formatUI() {
			if (data != null && data.table != null) {
				Imagebase.gameObject.SetActive (false);
				ImageIcon.gameObject.SetActive (true);
				ImageIcon.sprite = Res.getSprite("viewcoms", data.table.Icon);
				// The frame sprite name is "zbk" plus the color number, so color 3 uses "zbk3".
				Imageback.sprite = Res.getSprite("viewcoms", "zbk"+data.Color.ToString());
				TextLv.text = data.Lv.ToString () + "级";
			} else {
				Imagebase.gameObject.SetActive (true);
				ImageIcon.gameObject.SetActive (false);
				Imageback.sprite = Res.getSprite("viewcoms", "jm214");
				TextLv.text = "";
			}
		}

		private void nodeclick() {
			if (callback != null) callback (type,pos,data);
		}

		public void changeHongDian(SData_Player player)
		{
			if(player == null)
            {
				View_HongDian.SetActive(false);
				return;
            }
			// Converts the 1-based pos to the list index; for example, pos 1 reads equiplist[0].
			View_HongDian.SetActive(Logic_HongDian.PlayerEquipNode(player, player.equiplist[pos - 1], type));
		}
	}
}
