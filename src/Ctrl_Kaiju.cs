/*
 * A battle popup offering three fixed type 2 SkillPR choices in Ctrl_LvupSkill cells. A click on a
 * cell reports its slot to nodelick, which moves the Imagegou marker. ButtonYes applies the marked
 * choice only when the rewardVideo callback returns 0, then resumes the game and closes. ButtonNo
 * plays a sound, resumes and closes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace hotfix
{
public class Ctrl_Kaiju:ViewBase
{
		public GameObject View_lvupskill1{get;set;}
		public GameObject View_lvupskill2{get;set;}
		public GameObject View_lvupskill3{get;set;}
		public Button ButtonYes{get;set;}
		public Button ButtonNo{get;set;}
		public Image Imagegou{get;set;}

		private List<Ctrl_LvupSkill> list=new List<Ctrl_LvupSkill>();

		private List<SkillPR> skilllist=new List<SkillPR>();
		private int index=0;

		public override void init()
		{
		layer=6;
			name="Ctrl_Kaiju";
			bag="viewbattle";
			prefab="View_Kaiju";
		}

		/// <summary>
		/// The slot numbers 0 to 2 given here are what nodelick later receives as index.
		/// </summary>
		protected  override void Start()
		{
			ButtonYes.onClick.AddListener (yesclick);
			ButtonNo.onClick.AddListener (noclick);
			list.Add (new Ctrl_LvupSkill (View_lvupskill1,0,nodelick));
			list.Add (new Ctrl_LvupSkill (View_lvupskill2,1,nodelick));
			list.Add (new Ctrl_LvupSkill (View_lvupskill3,2,nodelick));
		}

		protected  override void onOpen()
		{
			getSkillPRList ();
			// Slots are filled in order, and slots past the list get null and are hidden.
			// setSkillPRList also resets index to 0, so the first choice is marked on every open.
			setSkillPRList ();
			setPos ();
			// This runs after the slots are filled because bskill may have just turned a tip on.
			closeNodeTip ();
		}

		private void getSkillPRList()
		{
			SkillPR skillpr = new SkillPR ();
			skillpr.type = 2;
			skillpr.id = 2090001;
			skillpr.codetype = 20900;
			skilllist.Add (skillpr);

			skillpr = new SkillPR ();
			skillpr.type = 2;
			skillpr.id = 2160001;
			skillpr.codetype = 21600;
			skilllist.Add (skillpr);

			skillpr = new SkillPR ();
			skillpr.type = 2;
			skillpr.id = 2170001;
			skillpr.codetype = 21700;
			skilllist.Add (skillpr);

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
			index = 0;
		}

		private void setPos()
		{
			// The marker's x is (index - 1) * 160: index 0 gives -160, 1 gives 0 and 2 gives 160.
			Imagegou.transform.localPosition = new Vector3 ((index - 1) * 160, 0, 0);

		}

		private void closeNodeTip()
		{
			for (int i = 0; i < list.Count; i++) {
				list[i] .ImageTip.gameObject.SetActive (false);
			}
		}
	
	private void yesclick()
		{
		// The choice is stored in useskill before rewardVideo is called, so moving the marker with
		// nodelick afterwards does not change which skill the callback adds.
		useskill = skilllist [index];
            SDK.rewardVideo(201,(int r)=> { 
                if (r == 0)
                {
		BattleManager.instance.player.AddSkill (useskill);
		BattleManager.instance.ctrlbattle.setSkillData ();
		BattleManager.instance.pauseGame (false);
		close ();
                }
            });
		}

		private void noclick()
		{
			FSound.playSound ("sound", "soundbtn1");
			BattleManager.instance.pauseGame (false);
			close ();
		}

		private void nodelick(int index)
		{
			this.index = index;
			setPos ();
		}
	private SkillPR useskill;
}
}
