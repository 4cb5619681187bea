/*
 * One selectable skill card. setData fills the name, description, icon and up to three tag badges
 * from the table chosen by SkillPR.type, and the button passes the card's fixed slot index to the
 * owner's callback. The static lists map table codes to tag text, colour and icon names by
 * position. For type 2 skills with a PowerType, setSkillCount counts the player's type 1 skills in
 * one category and shows that count in the tip.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace hotfix
{
public class Ctrl_LvupSkill
{
		public GameObject go;
		private Action<int> callback;
		/// <summary>
		/// stringlist1, colorlsit1 and iconlist1 share indexes: 0 is used for AtkType 1, 1 for any
		/// other AtkType, and 2 for every type 2 skill.
		/// </summary>
		public static List<string> stringlist1=new List<string>(){"物理","魔法","被动"};
		/// <summary>
		/// These are indexed directly by Element for text, colour and icon, so Element has to stay
		/// within 0 to 5.
		/// </summary>
		public static List<string> stringlist2=new List<string>(){"无","火","冰","雷","光","暗"};
		/// <summary>
		/// This is indexed by ArmsType. A value of 0 hides the ImageT3 badge but still writes
		/// stringlist3[0] into TextT3.
		/// </summary>
		public static List<string> stringlist3=new List<string>(){"无","刃斩","射弹","咒法"};
		public static List<Color > colorlsit1=new List<Color>(){new Color(0.996f,0.812f,0.753f,1f),new Color(0.996f,0.753f,0.925f,1f),new Color(0.776f,0.753f,0.996f,1f)};
		public static List<Color > colorlsit2=new List<Color>(){new Color(1f,1f,1f,1f),new Color(1f,0.258f,0.384f,1f),new Color(0f,1f,0.878f,1f),
			new Color(0.808f,0.224f,1f,1f),new Color(1f,0.62f,0f,1f),new Color(0.4f,0.4f,0.4f,1f)};
		public static List<string> iconlist1=new List<string>(){"jm120","jm119","jm118"};
		public static List<string> iconlist2=new List<string>(){"jm100","jm101","jm102","jm103","jm104","jm105"};

		public   Button ButtonSkill{get;set;}
        public Text TextName { get; set; }
        public Text TextDescribe { get; set; }
		public GameObject Textnew{get;set;}
		public Image Imageiconback {get;set;}
		public Image ImageIcon{get;set;}
		public Image ImageT1{get;set;}
		public Image ImageT2{get;set;}
		public Image ImageT3{get;set;}
		public Text TextT1{get;set;}
		public Text TextT2{get;set;}
		public Text TextT3{get;set;}
		public GameObject ImageJX{get;set;}

		//宝箱相关的
		public GameObject ImageTip{get;set;}
		public Text Texttip{get;set;}

		/// <summary>
		/// The slot number is set once in the constructor and passed unchanged to callback.
		/// </summary>
		private int index=0;
        public Ctrl_LvupSkill(GameObject go,int index,Action<int> callback)
		{
			this.go = go;
			this.index = index;
			this.callback = callback;
			FC.UIFormat (this, go);
			ButtonSkill.onClick.AddListener (btnclick);
		}

		/// <summary>
		/// With a null callback, a click only plays its sound.
		/// </summary>
		private void btnclick()
		{
			FSound.playSound("sound","soundbtn1");
			if (callback != null) {
				callback (index);			
			}
		}

		/// <summary>
		/// Types other than 1 to 3 leave the card active, still showing its previous contents.
		/// </summary>
		public void setData(SkillPR data)
		{
			if (data == null)
				go.SetActive (false);
			else 
			{
				go.SetActive (true);
				if (data.type == 1) {
					zskill (data);
				} else if (data.type == 2) {
					bskill (data);
				} else if (data.type == 3) {
					jitui (data);
				}
			}
		}

		private void zskill(SkillPR data)
		{
			Table_Skill1 table=TableData.getTableData ("2ea92115ce8aa874eb6374a5f62c5b48", data.id) as Table_Skill1;
			if (table != null) {
				TextName.text =table .Name+" "+ table.Lv.ToString()+"级";
				TextDescribe.text = table.LvUpDescribe;
				Textnew.SetActive (table.Lv == 1);
				ImageIcon.sprite = Res.getSprite ("viewcoms", table.Icon);
				Imageiconback.sprite = Res.getSprite ("viewcoms", "skillback" + table.BackColor.ToString ());

				ImageT1.gameObject.SetActive (true);
				// AtkType 1 takes index 0; every other value, including 2, takes index 1.
				if (table.AtkType == 1) {
					TextT1.text = stringlist1 [0];
					TextT1.color = colorlsit1 [0];
					ImageT1.sprite = Res.getSprite ("viewbattle", iconlist1 [0]);
				} else {
					TextT1.text = stringlist1 [1];
					TextT1.color = colorlsit1 [1];
					ImageT1.sprite = Res.getSprite ("viewbattle", iconlist1 [1]);
				}
				ImageT2.gameObject.SetActive (true);
				TextT2.text = stringlist2 [table.Element];
				TextT2.color = colorlsit2 [table.Element];
				ImageT2.sprite = Res.getSprite ("viewbattle", iconlist2 [table.Element]);
				ImageT3.gameObject.SetActive (table.ArmsType > 0);
				TextT3.text = stringlist3 [table.ArmsType];
                bool o = false;
                // ImageJX shows when any superskill entry has a JHPFZJN equal to SkillType and
                // this Lv is at most its ZJNYQDJ. For example, a ZJNYQDJ of 3 marks levels 1 to 3.
                for(int i=0;i< BattleManager.instance .info .superskill.Count;i++)
                {
                    if (table.SkillType == BattleManager.instance.info.superskill[i].JHPFZJN && table.Lv <= BattleManager.instance.info.superskill[i].ZJNYQDJ)
                        o = true;
                }
                ImageJX.SetActive(o);

                // Type 1 skills never show the tip.
                ImageTip.SetActive (false);
			}
		}

		private void bskill(SkillPR data)
		{
			Table_Skill2 table=TableData.getTableData ("2b02a863ead7fbb7359296ef97815082", data.id) as Table_Skill2;
			if (table != null) {
				TextName.text =table .Name+" "+ table.Lv.ToString()+"级";
				TextDescribe.text = table.LvUpDescribe;
				Textnew.SetActive (table.Lv == 1);
				ImageIcon.sprite = Res.getSprite ("viewcoms", table.Icon);
				Imageiconback.sprite = Res.getSprite ("viewcoms", "skillback" + table.BackColor.ToString ());

				ImageT1.gameObject.SetActive (true);
				ImageT2.gameObject.SetActive (false);
				ImageT3.gameObject.SetActive (false);
				TextT1.text = stringlist1 [2];
				TextT1.color = colorlsit1 [2];
				ImageT1.sprite = Res.getSprite ("viewbattle", iconlist1 [2]);

                bool o = false;
                // For type 2 skills, ImageJX shows only when SkillType appears in aidSkillLIst and
                // Lv is 1 or less.
                for (int i = 0; i < BattleManager.instance.info.aidSkillLIst.Count; i++)
                {
                    if (table.SkillType == BattleManager.instance.info.aidSkillLIst[i] && table.Lv <= 1)
                        o = true;
                }
                ImageJX.SetActive(o);

				// A positive PowerType turns the tip on and selects the category that
				// setSkillCount counts.
				if (table.PowerType > 0) {
					ImageTip.SetActive (true);
					setSkillCount (table.PowerType);
				} else {
					ImageTip.SetActive (false);
				}
			}
		}

		//继腿技能的显示
		private void jitui(SkillPR data)
		{
			Table_Item table=TableData.getTableData ("7d74f3b92b19da5e606d737d339a9679", data.id) as Table_Item;
			if (table != null) {
				TextName.text =table.Name;
				TextDescribe.text = table.Description;
				// Type 3 cards hide every badge, the marker and the tip, and use fixed sprites.
				Textnew.SetActive (false);
				ImageIcon.sprite = Res.getSprite ("viewbattle","jituiicon");
				Imageiconback.sprite = Res.getSprite ("viewcoms", "skillback1");

				ImageT1.gameObject.SetActive (false);
				ImageT2.gameObject.SetActive (false);
				ImageT3.gameObject.SetActive (false);
				ImageJX.SetActive (false);
				ImageTip.SetActive (false);
			}
		}

		//关于宝箱
		private void setSkillCount(int type)
		{
			string tip = "";
			int count = 0;
			int count1 = 0;
			int count2= 0;
			int count3 = 0;
			int count4 = 0;
			int count5 = 0;
			// Only player skills of type 1 with a non-null skill1 are counted. AtkType 1 or 2
			// increments count1 or count2, and separately ArmsType 1, 2 or 3 increments count3,
			// count4 or count5, so one skill can add to two counters.
			for (int i = 0; i < BattleManager.instance.player.skilllist.Count; i++) {
				BattlePlayerSkill skill = BattleManager.instance.player.skilllist [i];
				if (skill.type == 1&&skill.skill1!=null) {
					if (skill.skill1.table.AtkType == 1) {
						count1++;
					}else if (skill.skill1.table.AtkType == 2) {
						count2++;
					}
					if (skill.skill1.table.ArmsType == 1) {
						count3++;
					}else if (skill.skill1.table.ArmsType == 2) {
						count4++;
					}else if (skill.skill1.table.ArmsType == 3) {
						count5++;
					}
				}
			}
			// 101 and 102 select the attack counters, and 201 to 203 select the arms counters. Any
			// other type leaves tip empty and count at 0. For example, two owned skills with
			// ArmsType 2 and a PowerType of 202 show a count of 2.
			switch (type) {
			case 101:
				tip = "物理技能";
				count = count1;
				break;
			case 102:
				tip = "魔法技能";
				count = count2;
				break;
			case 201:
				tip = "刃斩类技能";
				count = count3;
				break;
			case 202:
				tip = "射弹类技能";
				count = count4;
				break;
			case 203:
				tip = "咒法类技能";
				count = count5;
				break;
			}
			Texttip.text = "当前拥有" + count.ToString () + "个" + tip;
		}

	}

}
