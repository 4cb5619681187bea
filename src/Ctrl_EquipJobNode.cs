/*
 * Shows one player as a selectable button with their name and a red-dot marker, and passes the
 * player to the callback on click; setXZ widens and reskins the button for the selected player.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace hotfix
{
	public class Ctrl_EquipJobNode  {
		public GameObject go;
		public Image btnimage;
		public SData_Player gdata;
		Action<SData_Player> callback;
		/// <summary>
		/// Shared size buffer: setXZ changes only x (80 selected, 70 otherwise), and y stays 35.
		/// </summary>
		public Vector2 v2 = new Vector2(70, 35);
        public Button Button1 { get; set; }
        public Text Textname { get; set; }
        public GameObject View_HongDian { get; set; }
        /// <summary>
        /// Must run before setData or setXZ, because it binds the UI properties and caches the
        /// button image.
        /// </summary>
        public void Start (GameObject go,Action<SData_Player> callback) {
			this.go = go;
			this.callback = callback;

			FC.UIFormat (this, go);
			btnimage = Button1.GetComponent<Image> ();
			Button1.onClick.AddListener (nodeclick);
		}

		public void setData(SData_Player gdata) {
			// initTable loads the player's table row so formatUI can read its Name.
			gdata.initTable ();

			this.gdata = gdata;
			formatUI ();
		}

		public void formatUI() {
			if (gdata != null && gdata.table != null) {
				Textname.text = gdata.table.Name;
			}
		}

		public void setXZ(int tid) {
			// A player whose TID matches gets the wide 80 x 35 selected look; any other player, or
			// a node with no data, gets the 70 x 35 default.
			if (gdata != null && gdata.TID == tid) {
				v2.x = 80;
				go.GetComponent<RectTransform> ().sizeDelta = v2;
				btnimage.sprite = Res.getSprite("viewcoms", "jm213");
			} else {
				v2.x = 70;
				go.GetComponent<RectTransform> ().sizeDelta = v2;
				btnimage.sprite = Res.getSprite("viewcoms", "jm5");
			}
		}

		private void nodeclick() {
			FSound.playSound ("sound", "soundbtn1");
			if (callback != null) callback (gdata);
		}
		public void changeHongDian()
		{
			View_HongDian.SetActive(Logic_HongDian.PlayerEquip(gdata));
		}

		public void Destroy() {
			UnityEngine.Object.Destroy (go);

			callback = null;
			gdata = null;
		}
	}
}
