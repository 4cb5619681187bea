/*
 * Compares the item a player wears in one slot (tip1, unequip button) with an item picked from a
 * bag filtered by GData.equipType and GData.equipJobUID (tip2, equip button). Both actions send
 * request 1301 with the slot position, and equipid 0 means unequip. After either reply, employEnd
 * checks whether the player who lost the item still meets their job's equipment level, and stops
 * that job if not. Closing clears the pick and asks Ctrl_Equip to refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;
using LitJson;

namespace hotfix
{
	public class Ctrl_EquipContrast : ViewBase {
		private Ctrl_EquipBag equipbag;
		/// <summary>
		/// The bag item picked for comparison; onOpen reselects it, and it is cleared after a
		/// successful equip or on close.
		/// </summary>
		private SData_Equip indexEquip;

		private Ctrl_EquipTip tip1;
		private Ctrl_EquipTip tip2;
        public GameObject View_EquipTip1 { get; set; }
        public GameObject View_EquipTip2 { get; set; }
        public GameObject View_EquipBag { get; set; }
        public Button Buttonclose { get; set; }
        public override void init() {
			layer = 7;
			name = "Ctrl_EquipContrast";
			bag = "viewequip";
			prefab = "View_EquipContrast";
		}
		
		protected override void Start () {
            Buttonclose.onClick.AddListener (closeclick);

            equipbag = new Ctrl_EquipBag ();
			equipbag.Start (View_EquipBag,equipClick);

			tip1 = new Ctrl_EquipTip ();
			tip1.Start (View_EquipTip1);
			tip1.setType (1);

			tip1.setCallBack (removeEquipclick);

			tip2 = new Ctrl_EquipTip ();
			tip2.Start (View_EquipTip2);
			tip2.setType (2);

			tip2.setCallBack (addEquipclick);
		}

		protected override void onOpen() {
			// tip2 is hidden on every open, so after an equip or unequip reply only the slot's
			// current item remains shown.
			tip2.show (false);
			if (GData.equip != null) {
				tip1.show (true);
				tip1.setData (GData.equip);
			} else {
				tip1.show (false);
			}
			equipbag.setData (GData.equipType, GData.equipJobUID);
			equipbag.selectEquip (indexEquip);
		}

		private void equipClick(SData_Equip equip) {
			indexEquip = equip;
			tip2.show (true);
			tip2.setData (equip);
		}

		private void addEquipclick(SData_Equip equip) {
			if (indexEquip != null) {
				// Copied before the request, since the view may be closed or another item picked
				// before the reply.
				SData_Equip sendEquip = indexEquip;
				// The player, slot and template id are also read now, so the reply applies them to
				// the slot that was actually sent.
				int playeruid = GData.equipJobUID;
				int pos = GData.equippos;
				int playertid = GData.equipJobTID;
				WWWForm form = new WWWForm ();
				form.AddField ("equipid", sendEquip.UID);
				form.AddField ("playerid", playeruid);
				form.AddField ("position", pos);
				Http.send (1301, form, (int ret, JsonData data) => {
					// The previous wearer is looked up before AddEquip moves the item, so
					// employEnd can check the player who just lost it.
					SData_Player playerup = GData.GetEquipUser(sendEquip);
					GData.AddEquip(sendEquip.UID,playeruid,pos);
					GData.equip = sendEquip;
					indexEquip = null;
					onOpen();
					FSound.playSound ("sound", "soundzbchuan");

					if (playerup != null) employEnd(playerup.UID);

					Logic_NewPlayerReward.changeEvent(2, new List<int> { playertid, Logic.getPlayerEquipLV(playertid) });
				});
			}
		}

		private void removeEquipclick(SData_Equip equip) {
			// Acts on GData.equip, the worn item, and ignores the argument passed by the tip.
			if (GData.equip != null) {
				int playeruid = GData.equipJobUID;
				// The UID is read before the request because the reply sets GData.equip to null.
				int equipuid = GData.equip.UID;
				WWWForm form = new WWWForm ();
				form.AddField ("equipid", 0);
				form.AddField ("playerid", GData.equipJobUID);
				form.AddField ("position", GData.equippos);
				Http.send (1301, form, (int ret, JsonData data) => {
					GData.RemoveEquip(equipuid);
					GData.equip = null;
					onOpen();
					FSound.playSound ("sound", "soundzbtuo");

					employEnd(playeruid);
				});
			}
		}

		/// <summary>
		/// Only runs for a player with working above 0 who has an employ record. If the player's
		/// equipment level is below the job's EquipNeed, request 1502 ends the job, and both
		/// working flags are cleared only when the reply returns 0.
		/// </summary>
		private void employEnd(int playeruid) {
			SData_Player dataplayer = GData.GetPlayer(playeruid);
			if (dataplayer != null && dataplayer.working > 0)
			{
				SData_Employ employ = GData.GetEmployPlayerUID(playeruid);
				if (employ != null)
				{
					employ.initTable();
					int plv = Logic.getPlayerEquipLV(dataplayer.TID);
					if (plv < employ.table.EquipNeed)
					{
						WWWForm form2 = new WWWForm();
						form2.AddField("employid", employ.UID);
						form2.AddField("cjjs", 0);
						Http.send(1502, form2, (int ret2, JsonData data2) => {
							if (ret2 == 0)
							{
								employ.working = 0;
								dataplayer.working = 0;

								dataplayer.initTable();
								MsgManager.addMsg(dataplayer.table.Name + "装备等级不足，已停止打工,并结算工资");
								FSound.playSound("sound", "DGLQJBSY");
							}
						});
					}
				}
			}
		}

		private void closeclick () {
			indexEquip = null;

			close ();
			// After closing, the parent equipment view is told to refresh so it shows the changed
			// slot.
			Ctrl_Equip.instance.changeData ();
		}
	}
}
