/*
 * Fills an equipment detail panel. setType picks the background and which of the two buttons show.
 * setData clears the old rows, then sets the icon, frame, name, level and button text, then adds
 * rows for base properties, enchant properties and, for color 5, the set and its bonus tiers. Each
 * added row adds to hsize, and the panel height becomes 95 + hsize. Button1 calls the callback and
 * Button2 calls the lock callback, both with the current item.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace hotfix
{
	public class Ctrl_EquipTip {
		public GameObject go;
		/// <summary>
		/// 1 shows the unequip text, 2 the equip text, 3 the sell text with a price plus the lock
		/// button, and 4 shows no buttons.
		/// </summary>
		public int type = 1;
		Action<SData_Equip> callback;
		public Action<SData_Equip> lockEquipCallback;

		public SData_Equip data;
        public Image Imageback1 { get; set; }
        public Image Imageback2 { get; set; }
        public Image Imageback3 { get; set; }
        public Image Imageback { get; set; }
        public Image ImageIcon { get; set; }
        public Text Texttitle { get; set; }
        public Text Textname { get; set; }
        public Text Textlv { get; set; }
        public GameObject propertylist { get; set; }
        public Button Button1 { get; set; }
        public Text Textbtn1 { get; set; }
        public Button Button2 { get; set; }
        public Text Textbtn2 { get; set; }
        public void Start (GameObject go) {
			this.go = go;
			
			FC.UIFormat (this, go);

			Button1.onClick.AddListener (nodeclick1);
			Button2.onClick.AddListener(nodeclick2);
		}

		private void nodeclick1() {
			if (callback != null) callback (data);
		}

		private void nodeclick2()
		{
			if (lockEquipCallback != null) lockEquipCallback(data);
		}

		public void setCallBack(Action<SData_Equip> callback) {
			this.callback = callback;
		}

		public void setLockCallBack(Action<SData_Equip> callback)
		{
			lockEquipCallback = callback;
		}

		public void setType(int type) {
			this.type = type;

			Imageback1.gameObject.SetActive (type == 1);
			// Types 2 and 4 share the second background; the title shows only for types 1 and 3.
			Imageback2.gameObject.SetActive (type == 2||type == 4);
			Imageback3.gameObject.SetActive (type == 3);

			Texttitle.gameObject.SetActive (type == 1||type == 3);

			Button1.gameObject.SetActive (type != 4);
			Button2.gameObject.SetActive(type == 3);
		}

		public void show(bool value) {
			go.SetActive (value);
		}

		/// <summary>
		/// data must not be null, since initTable and the table fields are used right away.
		/// </summary>
		public void setData(SData_Equip data) {
			this.data = data;
			data.initTable ();
			// DestroyImmediate removes the child at once so childCount drops each pass; Destroy
			// waits until the end of the frame, so this loop would never end.
			while (propertylist.transform.childCount > 0) {
				GameObject.DestroyImmediate (propertylist.transform.GetChild (0).gameObject);
			}
			ImageIcon.sprite = Res.getSprite("viewcoms", data.table.Icon);
			Imageback.sprite = Res.getSprite("viewcoms", "zbk"+data.Color.ToString());
			setInfo ();
			// Heights per row: 10 for base properties and the set title, 8 for enchant, piece and
			// bonus rows, 4 for gaps. For example, 3 base properties and 2 enchants give 30 + 4 +
			// 16 = 50, so the height is 145.
			hsize = 0f;
			List<SData_KeyValue> tlist = data.getPropertyKV ();
			for (int i = 0; i < tlist.Count; i++) {
				addProperty (tlist [i]);
			}
			addGap ();
			addFMProperty (data.FmId1,data.FmIValue1);
			addFMProperty (data.FmId2,data.FmIValue2);
			addFMProperty (data.FmId3,data.FmIValue3);
			addFMProperty (data.FmId4,data.FmIValue4);
			addFMProperty (data.FmId5,data.FmIValue5);

			if (data.Color == 5) {
				Table_EquipXG table = TableData.getTableData ("3fbe793e86e6d23dbf57bc9768c53c44", data.table.GroupID) as Table_EquipXG;
				SData_Player dataplayer = null;
				// The wearer is looked up only for types below 4, so with type 4 every set piece
				// shows as not owned.
				if(type<4)dataplayer = GData.GetPlayer (GData.equipJobUID);
				if (table != null) {
					addGap ();
					addTZTitle (table.Name);

					List<TableBase> tl = TableData.getTableList ("1045a403f546d8977149b9b4830f19ae");
					List<Table_Equip> tl2 = new List<Table_Equip> ();
					Table_Equip tequip;
					for (int i = 0; i < tl.Count; i++) {
						tequip = tl [i] as Table_Equip;
						// The set row is found by the item's GroupID, and its pieces are all
						// equipment rows whose GroupID equals that set's ID.
						if (tequip.GroupID == table.ID) {
							tl2.Add (tequip);
						}
					}

					//判断是否有装备

					int tsize = 0;
					for (int i = 0; i < tl2.Count; i++) {
						tequip = tl2 [i];
						bool has = false;
						if (dataplayer != null) has = dataplayer.useEquipType (tequip.ID);
						addTZName (tequip.Name, has);
						// tsize counts the owned pieces. Each tier with a Count above 0 is colored
						// as active when tsize reaches its Count; for example, tsize 3 activates
						// Count 2 but not Count 4.
						if (has) tsize += 1;
					}

					addGap ();
					if (table.Count1 > 0) {
						addTZProperty (table.Des1, table.V1, table.PC1, table.Count1, tsize >= table.Count1);
					}
					if (table.Count2 > 0) {
						addTZProperty (table.Des2, table.V2, table.PC2, table.Count2, tsize >= table.Count2);
					}
					if (table.Count3 > 0) {
						addTZProperty (table.Des3, table.V3, table.PC3, table.Count3, tsize >= table.Count3);
					}
					if (table.Count4 > 0) {
						addTZProperty (table.Des4, table.V4, table.PC4, table.Count4, tsize >= table.Count4);
					}
					if (table.Count5 > 0) {
						addTZProperty (table.Des5, table.V5, table.PC5, table.Count5, tsize >= table.Count5);
					}
				}
			}
			Vector2 v2 = new Vector2 (120f, 95+hsize);
			go.GetComponent<RectTransform> ().sizeDelta = v2;
		}

		//显示基础属性信息
		private void setInfo() {
			// Level starts at the table LV, and each enchant adds its EqLv. a depends on color,
			// and only type 3 uses a: for example, LV 10 plus EqLv 2 with color 3 gives (int)(12 *
			// 2.8) = 33.
			EquipNameAndLv tlv = new EquipNameAndLv ();
			tlv.name = "";
			tlv.lv = data.table.LV;
			tlv.price = 10;

			//装备评分的基础参照属性
			Color fcolor;
			switch (data.Color) {
			case 1:
				fcolor = GValue.color_zb1;
				tlv.a = 2f;
				break;
			case 2:
				fcolor = GValue.color_zb2;
				tlv.a = 2.5f;
				break;
			case 3:
				fcolor = GValue.color_zb3;
				tlv.a = 2.8f;
				break;
			case 4:
				fcolor = GValue.color_zb4;
				tlv.a = 3f;
				break;
			case 5:
				fcolor = GValue.color_zb5;
				tlv.a = 3.3f;
				break;
			case 6:
				fcolor = GValue.color_zb6;
				tlv.a = 3.6f;
				break;
			default:
				fcolor = GValue.color_zb1;
				tlv.a = 2f;
				break;
			}
			
			addNamePrefix(tlv, data.FmId1);
			addNamePrefix(tlv, data.FmId2);
			addNamePrefix(tlv, data.FmId3);
			addNamePrefix(tlv, data.FmId4);
			addNamePrefix(tlv, data.FmId5);
			// Colors below 5 prefix the enchant names to the table name; color 5 and above show
			// only the table name, but the enchant levels stay in the level.
			if (data.Color < 5) {
				tlv.name += data.table.Name;
			} else {
				tlv.name = data.table.Name;
			}

			Textname.color = fcolor;
			Textname.text = tlv.name;
			Textlv.text = "等级:" + tlv.lv.ToString();
			if (type == 1) {
				Textbtn1.text = "卸下";
			} else if (type == 2) {
				Textbtn1.text = "装备";
			} else if (type == 3) {
				tlv.price = (int)(tlv.lv * tlv.a);
				Textbtn1.text = "出售(价格:"+tlv.price.ToString()+")";
			}
			if(data.Lock > 0) {
				Textbtn2.text = "解锁装备";
			}
            else
            {
				Textbtn2.text = "锁定装备";
			}

		}

		//加前缀名字，并计算lv
		private void addNamePrefix(EquipNameAndLv namelv ,int pid) {
			// Ids of 0 or below, or ids with no Effect row, add neither a name nor a level.
			if (pid > 0) {
				Table_Effect table = TableData.getTableData ("a62d22910732d5343689f5117999abfa", pid) as Table_Effect;
				if (table != null) {
					namelv.name += table.Name;
					namelv.lv = namelv.lv + table.EqLv;
				}
			}
		}

		private void addProperty(SData_KeyValue data) {
			GameObject go = Res.getGameObject ("viewequip", "PropertyNodeTip1");
			go.transform.SetParent (propertylist.transform);
			go.transform.localScale = Vector3.one;
			Ctrl_PropertyNode pn = new Ctrl_PropertyNode ();
			pn.Start (go);
			pn.setTipProperty (data.key, data.value);
			hsize = hsize + 10;
		}

		private void addGap() {
			GameObject go = Res.getGameObject ("viewequip", "PropertyNodeTipGap");
			go.transform.SetParent (propertylist.transform);
			go.transform.localScale = Vector3.one;
			hsize = hsize + 4;
		}

		private void addFMProperty(int fmid,int value) {
			// An enchant with value 0 gets no row, even if its id is set.
			if (value == 0) return;
			Table_Effect table = TableData.getTableData ("a62d22910732d5343689f5117999abfa", fmid) as Table_Effect;
			if (table == null) return;
			GameObject go = Res.getGameObject ("viewequip", "PropertyNodeTip2");
			go.transform.SetParent (propertylist.transform);
			go.transform.localScale = Vector3.one;
			Ctrl_PropertyNode pn = new Ctrl_PropertyNode ();
			pn.Start (go);
			pn.setTipFM (table.Describe, value, table.PC, GValue.color_sx4);
			hsize = hsize + 8;
		}

		private void addTZTitle(string name) {
			GameObject go = Res.getGameObject ("viewequip", "PropertyNodeTip1");
			go.transform.SetParent (propertylist.transform);
			go.transform.localScale = Vector3.one;
			Ctrl_PropertyNode pn = new Ctrl_PropertyNode ();
			pn.Start (go);
			pn.setTIPTZName (name, GValue.color_sx1);
			hsize = hsize + 10;
		}

		private void addTZName(string name,bool has) {
			Color fcolor = GValue.color_sx2;
			if (has) fcolor = GValue.color_sx3;
			GameObject go = Res.getGameObject ("viewequip", "PropertyNodeTip2");
			go.transform.SetParent (propertylist.transform);
			go.transform.localScale = Vector3.one;
			Ctrl_PropertyNode pn = new Ctrl_PropertyNode ();
			pn.Start (go);
			pn.setTIPTZName (name, fcolor);
			hsize = hsize + 8;
		}
		private void addTZProperty(string name,float value,int pc,int count,bool has) {
			Color fcolor = GValue.color_sx2;
			if (has) fcolor = GValue.color_sx3;
			GameObject go = Res.getGameObject ("viewequip", "PropertyNodeTip2");
			go.transform.SetParent (propertylist.transform);
			go.transform.localScale = Vector3.one;
			Ctrl_PropertyNode pn = new Ctrl_PropertyNode ();
			pn.Start (go);
			pn.setTIPTZProperty ("("+count.ToString()+")"+name, value, pc, fcolor);
			hsize = hsize + 8;
		}

		/// <summary>
		/// Height accumulator for setData; it is reset there before any rows are added.
		/// </summary>
		float hsize = 0;
	}

	/// <summary>
	/// Scratch holder for the name, level, price and price multiplier that setInfo builds for one
	/// item.
	/// </summary>
	class EquipNameAndLv {
		public string name;
		public int lv;
		public int price;

		//装备评分的参照属性
		public float a;
	}
}
