/*
 * Runs the equipment storage screen, which has two bag lists (the main bag and the list filled by
 * setLingshiData) and one shared detail panel that offers sell and lock buttons. A click in either
 * list clears the selection in the other list and shows that item in the panel. Sell, lock and
 * bulk-sell requests go to the server, and each reply refreshes the screen through onOpen, which
 * reloads both lists and hides the panel. Start must run before onOpen, because onOpen uses the
 * bag and panel objects that Start creates.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;
using LitJson;

namespace hotfix
{
	public class Ctrl_EquipCK : ViewBase {
		private Ctrl_EquipTip tip1;
		private Ctrl_EquipBag equipbag1;
		private Ctrl_EquipBag equipbag2;
        public GameObject View_EquipCKNode1 { get; set; }
        public GameObject View_EquipCKNode2 { get; set; }
        public GameObject View_EquipTip { get; set; }
        public Button Buttonclose { get; set; }
        public Toggle Toggle1 { get; set; }
        public Toggle Toggle2 { get; set; }
        public Toggle Toggle3 { get; set; }
        public Toggle Toggle4 { get; set; }
        public Button Buttonyjcs { get; set; }
        public override void init() {
			layer = 3;
			name = "Ctrl_EquipCK";
			bag = "viewequip";
			prefab = "View_EquipCK";
		}
		
		protected override void Start () {
            Buttonclose.onClick.AddListener (closeclick);
            Buttonyjcs.onClick.AddListener(yjcsclick);

            // Each bag gets its own click handler so that each handler can clear the selection in
            // the other bag.
            equipbag1 = new Ctrl_EquipBag ();
			equipbag1.Start (View_EquipCKNode1,equipClick1);

			equipbag2 = new Ctrl_EquipBag ();
			equipbag2.Start (View_EquipCKNode2,equipClick2);

			tip1 = new Ctrl_EquipTip ();
			tip1.Start (View_EquipTip);
			// Type 3 shows the sell button with a computed price and also the lock button, which
			// is the only type that shows it (see Ctrl_EquipTip.setType).
			tip1.setType (3);

			tip1.setCallBack (tipEquipclick);
			tip1.setLockCallBack (tipEquipLockclick);
		}

		protected override void onOpen() {
			equipbag1.SetBagData ();
			equipbag2.setLingshiData ();

			View_EquipTip.gameObject.SetActive (false);

            // Every open resets bulk sell to only the first color toggle, so earlier choices are
            // not kept.
            Toggle1.isOn = true;
            Toggle2.isOn = false;
            Toggle3.isOn = false;
            Toggle4.isOn = false;
        }

		private void equipClick1(SData_Equip equip) {
			// Clears the other list's selection so only one item looks selected across both lists.
			equipbag2.selectEquip (null);
			showTip (equip);
		}

		private void equipClick2(SData_Equip equip) {
			equipbag1.selectEquip (null);
			showTip (equip);
		}

		private void showTip(SData_Equip equip) {
			View_EquipTip.gameObject.SetActive (true);
			tip1.setData (equip);
		}
		
		private void closeclick () {
			FSound.playSound ("sound", "soundbtn1");
			close ();
			FView.open ("Ctrl_Home");
		}

		private void tipEquipclick(SData_Equip equip) {
			if (equip == null) return;

			// An item worn by a player cannot be sold; the message names the wearer. Otherwise
			// request 1303 is sent with the item UID.
			SData_Player player = GData.GetEquipUser (equip);
			if (player != null) {
				player.initTable ();
				MsgManager.addMsg(player.table.Name+"正在使用此装备");
			} else {
				WWWForm form = new WWWForm ();
				form.AddField ("id", equip.UID);
				// The reply removes the item locally and calls onOpen, which reloads both lists
				// and hides the panel that showed the sold item.
				Http.send (1303, form, (int ret, JsonData data) => {
					GData.SellEquip(equip);
					onOpen();
					MsgManager.addMsg ("出售成功！");
					FSound.playSound ("sound", "soundgongjiup");
				});
			}
		}

		private void tipEquipLockclick(SData_Equip equip) {
			if (equip == null) return;

			// Entries in equiplist past bagSize count as the temporary package. For example, 55
			// items with bagSize 50 gives tsize 5, so indices 50 to 54 are temporary and cannot be
			// locked.
			int tsize = 0;
			if (GData.equiplist.Count > GData.user.bagSize) tsize = GData.equiplist.Count - GData.user.bagSize;

			List<SData_Equip> tlist = new List<SData_Equip> ();
			for (int i = 0; i < tsize;i++) {
				tlist.Add (GData.equiplist [i + GData.user.bagSize]);
			}
			for (int i = 0; i < tlist.Count;i++) {
				// Compared by reference, so only this exact item object matches.
				if ((object)equip == (object)tlist [i]) {
					MsgManager.addMsg ("临时包裹装备无法锁定");
					return;
				}
			}

			// The message is chosen from the lock state before the request; the reply's IsLock
			// value then replaces equip.Lock if it is present.
			string str = "锁定成功";
			if (equip.Lock > 0) str = "解锁成功";
			WWWForm form = new WWWForm ();
			form.AddField ("id", equip.UID);
			Http.send (1304, form, (int ret, JsonData data) => {
				if (data.ContainsKey("IsLock"))
				{
					equip.Lock = Convert.ToInt32(data["IsLock"].ToString());
				}
				onOpen();
				MsgManager.addMsg (str);
			});
		}

		/// <summary>
		/// Keeps the chosen color string between the confirm dialog and its callback.
		/// </summary>
		string yjcscolors = "";
        private void yjcsclick()
        {
			List<string> tlist = new List<string>();
			if (Toggle1.isOn) tlist.Add("1");
			if (Toggle2.isOn) tlist.Add("2");
			if (Toggle3.isOn) tlist.Add("3");
			if (Toggle4.isOn) tlist.Add("4");
			string tcolors = "";
			// Joins the checked toggle numbers with "|". For example, Toggle1 and Toggle3 checked
			// gives "1|3". With none checked the string stays empty and no dialog opens.
			for (int i = 0; i < tlist.Count; i++) {
				if (tcolors == "") tcolors = tlist[i];
				else tcolors = tcolors + "|" + tlist[i];
			}
			if (tcolors == "") {
				return;
            }
			yjcscolors = tcolors;
			Ctrl_Tooltip.show("提示",
				"一键出售操作不可逆，是否确定出售",
				"确定", "取消", yjcsclickCallback);
		}

		private void yjcsclickCallback(int value)
        {
			// A value of 0 leaves without sending a request.
			if (value == 0) return;
			WWWForm form = new WWWForm();
			form.AddField("colors", yjcscolors);
			Http.send(1305, form, (int ret, JsonData data) => {
				// The reply lists the IDs the server sold, and each is removed locally. If List is
				// absent nothing is removed, but the screen still refreshes.
				if (data.ContainsKey("List"))
				{
					JsonData list = data["List"];
					for (int i = 0; i < list.Count; i++)
					{
						GData.SellEquipToID(Convert.ToInt32(list[i].ToString()));
					}
				}
				onOpen();
				MsgManager.addMsg("出售成功！");
				FSound.playSound("sound", "soundgongjiup");
			});
        }
	}
}
