/*
 * Shows the home hub. Each page button plays the click sound, closes the hub and opens its page.
 * The settings button opens Ctrl_GameSetting on top without closing the hub. onOpen sets the four
 * red dots from Logic_HongDian, so they reflect the state at the moment the hub opens.
 */
using UnityEngine;
using UnityEngine.UI;

namespace hotfix
{
	/// <summary>The home hub: a button for each page, with the red dots of Logic_HongDian.</summary>
	public class Ctrl_Home : ViewBase
	{
		public Button ButtonJob { get; set; }
		public Button ButtonHero { get; set; }
		public Button ButtonEmploy { get; set; }
		public Button ButtonEquip { get; set; }
		public Button ButtonSet { get; set; }
		public GameObject View_HongDianJob { get; set; }
		public GameObject View_HongDianHero { get; set; }
		public GameObject View_HongDianEmploy { get; set; }
		public GameObject View_HongDianEquip { get; set; }

		public override void init()
		{
			this.layer = 3; this.name = "Ctrl_Home"; this.bag = "viewhome"; this.prefab = "View_Home";
		}

		protected override void Start()
		{
			ButtonJob.onClick.AddListener(() => openPage("Ctrl_Job"));
			ButtonHero.onClick.AddListener(() => openPage("Ctrl_Hero"));
			ButtonEmploy.onClick.AddListener(() => openPage("Ctrl_Employ"));
			ButtonEquip.onClick.AddListener(() => openPage("Ctrl_EquipCK"));
			ButtonSet.onClick.AddListener(setclick);
		}

		protected override void onOpen()
		{
			// The job button's dot follows Logic_HongDian.AllEquip, and the equip button's dot
			// follows AllBag.
			View_HongDianJob.SetActive(Logic_HongDian.AllEquip());
			View_HongDianHero.SetActive(Logic_HongDian.AllHero());
			View_HongDianEmploy.SetActive(Logic_HongDian.AllEmploy());
			View_HongDianEquip.SetActive(Logic_HongDian.AllBag());
		}

		void openPage(string view)
		{
			FSound.playSound("sound", "soundbtn1");
			close();
			FView.open(view);
		}

		void setclick()
		{
			FSound.playSound("sound", "soundbtn1");
			FView.open("Ctrl_GameSetting");
		}
	}
}
