/*
 * A magic box choice that draws from Formula.extractSkillMagicBox using only bdcodetypelist, shown
 * in three Ctrl_LvupSkill cells whose layout is not changed. Buttonhuan rerolls for free on
 * channel 0 and spends randomSkillCount on channel 1. Picking a cell adds the skill to the player,
 * calls playerAddSkillEnd and closes the view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace hotfix
{
public class Ctrl_MagicBox:ViewBase
{
		public GameObject View_lvupskill1{get;set;}
		public GameObject View_lvupskill2{get;set;}
		public GameObject View_lvupskill3{get;set;}
		public Button Buttonhuan{get;set;}
		public Text Textcount{get;set;}

		private List<Ctrl_LvupSkill> list=new List<Ctrl_LvupSkill>();

		private List<SkillPR> skilllist=new List<SkillPR>();
		public override void init()
		{
		layer=6;
			name="Ctrl_MagicBox";
			bag="viewbattle";
			prefab="View_MagicBox";
		}

		protected  override void Start()
		{
			Buttonhuan.onClick.AddListener (huanclick);

			list.Add (new Ctrl_LvupSkill (View_lvupskill1,0,nodelick));
			list.Add (new Ctrl_LvupSkill (View_lvupskill2,1,nodelick));
			list.Add (new Ctrl_LvupSkill (View_lvupskill3,2,nodelick));
		}

		protected  override void onOpen()
		{
			getSkillPRList ();
			setSkillPRList ();
			// The count is shown on open even on channel 0, where rerolls do not spend it.
			setRandomCount ();

			FSound.playSound ("sound", "mohedakai");

		}

		private void getSkillPRList()
		{
			 // skilllist is replaced by the returned list, and entries past the third are never
			 // shown.
			 skilllist=Formula.extractSkillMagicBox(BattleManager.instance.player,BattleManager.instance.info.bdcodetypelist,7,7);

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
		/// randomSkillCount is kept on BattleManager's info, so the same count is spent here and in
		/// Ctrl_Lvup.
		/// </summary>
		private void setRandomCount()
		{
			Textcount.text ="剩余次数：" + BattleManager.instance.info.randomSkillCount.ToString();
		}

		private void huanclick()
		{
			FSound.playSound("sound","soundbtn1");
			if (GameCommon.channel == 0) {
				getSkillPRList ();
				setSkillPRList ();
			} else if (GameCommon.channel == 1) {
				// At zero a message is shown and the current choices stay.
				if (BattleManager.instance.info.randomSkillCount > 0) {
					BattleManager .instance .info .randomSkillCount--;
					getSkillPRList ();
					setSkillPRList ();
					setRandomCount();
				}else {
					MsgManager.addMsg ("次数不足");
				}
			}
		}

		/// <summary>
		/// index matches the position in skilllist because slots 0 to 2 are filled in order. A
		/// positive NPNote sends event 4 with the chosen id before the skill is added.
		/// </summary>
		private void nodelick(int index)
		{
			int NPNote = 0;
			if (skilllist [index].type == 1) {
				NPNote = (TableData.getTableData ("2ea92115ce8aa874eb6374a5f62c5b48", skilllist [index].id) as Table_Skill1).NPNote;
			} else if (skilllist [index].type == 2) {
				NPNote = (TableData.getTableData ("2b02a863ead7fbb7359296ef97815082", skilllist [index].id) as Table_Skill2).NPNote;
			}
			if(NPNote>0) Logic_NewPlayerReward.changeEvent (4, new List<int>(){skilllist [index].id});

			BattleManager.instance.player.AddSkill (skilllist [index]);
			BattleManager.instance.ctrlbattle.playerAddSkillEnd ();
			close ();
		}
	}
}
