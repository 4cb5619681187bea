/*
 * The level-up view. On open it asks Formula.extractSkillLvUp for choices, shows the first five in
 * Ctrl_LvupSkill cells, lays the cells out by count and puts the stage's Element in the title.
 * Buttonhuan rerolls the choices: this is free on channel 0 and spends randomSkillCount on channel
 * 1. Clicking a cell adds that skill to the player, calls playerAddSkillEnd on ctrlbattle and
 * closes the view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace hotfix
{
public class Ctrl_Lvup:ViewBase
{
		public Text Texttitle{get;set;}
		public GameObject View_lvupskill1{get;set;}
		public GameObject View_lvupskill2{get;set;}
		public GameObject View_lvupskill3{get;set;}
		public GameObject View_lvupskill4{get;set;}
		public GameObject View_lvupskill5{get;set;}
		public Button Buttonhuan{get;set;}
		public Text Textcount{get;set;}

		private List<Ctrl_LvupSkill> list=new List<Ctrl_LvupSkill>();

		private List<SkillPR> skilllist=new List<SkillPR>();
		public override void init()
		{
		layer=6;
			name="Ctrl_Lvup";
			bag="viewbattle";
			prefab="View_Lvup";
		}

		protected  override void Start()
		{
			Buttonhuan.onClick.AddListener (huanclick);
			list.Add (new Ctrl_LvupSkill (View_lvupskill1,0,nodelick));
			list.Add (new Ctrl_LvupSkill (View_lvupskill2,1,nodelick));
			list.Add (new Ctrl_LvupSkill (View_lvupskill3,2,nodelick));
			list.Add (new Ctrl_LvupSkill (View_lvupskill4,3,nodelick));
			list.Add (new Ctrl_LvupSkill (View_lvupskill5,4,nodelick));
		}

		protected  override void onOpen()
		{
			getSkillPRList ();
			setSkillPRList ();
			setPos ();
			setRandomCount ();

			FSound.playSound("sound","VS_LevelUp_v02-02");

			// The title comes from the Table_Map row for GData.useLevel.TID; if there is no row,
			// the title keeps its previous text.
			Table_Map tablemap=TableData.getTableData("46f3ea056caa3126b91f3f70beea068c",GData.useLevel.TID) as Table_Map;
			if(tablemap!=null)
			{
				Texttitle.text="请选择技能,本关优势属性："+tablemap.Element;
			}
		}

		private void getSkillPRList()
		{
			// skilllist is replaced by the returned list on every call, so a reroll discards the
			// previous choices.
			skilllist=Formula.extractSkillLvUp (BattleManager.instance.player,BattleManager .instance .info .zdcodetypelist,
				BattleManager .instance .info .bdcodetypelist,7,7);
		}

		private void setSkillPRList()
		{
			for (int i = 0; i < list.Count; i++) {
				if (i < skilllist.Count) {
					list [i].setData (skilllist [i]);				
				} else {
					list [i].setData (null);	
				}
			}
		}

		/// <summary>
		/// Only counts of 3, 4 and 5 reposition the cells. Three sit in a row at x -160, 0 and 160.
		/// Four raise that row to y 35 and centre the fourth below at y -40. Five put the last two
		/// below at x -80 and 80.
		/// </summary>
		private void setPos()
		{
			if (skilllist.Count == 3) {
				View_lvupskill1.transform.localPosition = new Vector3 (-160, 0, 0);
				View_lvupskill2.transform.localPosition = new Vector3 (0, 0, 0);
				View_lvupskill3.transform.localPosition = new Vector3 (160, 0, 0);
			} else if (skilllist.Count == 4) {
				View_lvupskill1.transform.localPosition = new Vector3 (-160, 35, 0);
				View_lvupskill2.transform.localPosition = new Vector3 (0, 35, 0);
				View_lvupskill3.transform.localPosition = new Vector3 (160,35, 0);
				View_lvupskill4.transform.localPosition = new Vector3 (0, -40, 0);
			} else if (skilllist.Count == 5) {
				View_lvupskill1.transform.localPosition = new Vector3 (-160, 35, 0);
				View_lvupskill2.transform.localPosition = new Vector3 (0, 35, 0);
				View_lvupskill3.transform.localPosition = new Vector3 (160, 35, 0);
				View_lvupskill4.transform.localPosition = new Vector3 (-80, -40, 0);
				View_lvupskill5.transform.localPosition = new Vector3 (80, -40, 0);

			}

		}

		private void setRandomCount()
		{
			Textcount.text ="剩余次数：" + BattleManager.instance.info.randomSkillCount.ToString();
		}

		private void huanclick()
		{
			FSound.playSound("sound","soundbtn1");
			// On channels other than 0 or 1, the button only plays its sound.
			if (GameCommon.channel == 0) {
				getSkillPRList ();
				setSkillPRList ();
				setPos ();
			} else if (GameCommon.channel == 1) {
				// Each reroll spends one count; at zero a message is shown and the current choices
				// stay.
				if (BattleManager.instance.info.randomSkillCount > 0) {
					BattleManager .instance .info .randomSkillCount--;
					getSkillPRList ();
					setSkillPRList ();
					setPos ();
					setRandomCount();
				} else {
					MsgManager.addMsg ("次数不足");
				}
			}
		}

		/// <summary>
		/// index is the slot number given to the cell in Start, and it matches the position in
		/// skilllist because setSkillPRList fills the slots in order.
		/// </summary>
		private void nodelick(int index)
		{
			int NPNote = 0;
			if (skilllist [index].type == 1) {
				NPNote = (TableData.getTableData ("2ea92115ce8aa874eb6374a5f62c5b48", skilllist [index].id) as Table_Skill1).NPNote;
			} else if (skilllist [index].type == 2) {
				NPNote = (TableData.getTableData ("2b02a863ead7fbb7359296ef97815082", skilllist [index].id) as Table_Skill2).NPNote;
			}
			// A positive NPNote on the skill's row sends event 4 with the skill id; type 3 entries
			// keep NPNote at 0 and never send it.
			if(NPNote>0) Logic_NewPlayerReward.changeEvent (4, new List<int>(){skilllist [index].id});

			BattleManager.instance.player.AddSkill (skilllist [index]);
			BattleManager.instance.ctrlbattle.playerAddSkillEnd ();
			close ();
		}
	}
}
