using UnityEngine.UI;

namespace hotfix
{
	/// <summary>
	/// After login, offers the battle that Logic_IO found saved for this version and user. Button1
	/// resumes it: the hero, map and RandomStr of the save (the run's energy was spent and its 1102
	/// sent before), and Ctrl_Battle restores it. Button2 drops the save.
	/// </summary>
	public class Ctrl_SaveDataTip : ViewBase
	{
		public Text Textinfo { get; set; }
		public Button Button1 { get; set; }
		public Button Button2 { get; set; }

		public override void init()
		{
			layer = 7;
			name = "Ctrl_SaveDataTip";
			bag = "viewhome";
			prefab = "View_SaveDataTip";
		}

		protected override void Start()
		{
			Button1.onClick.AddListener(resumeclick);
			Button2.onClick.AddListener(dropclick);
		}

		protected override void onOpen()
		{
			SData_Map map = GData.maplist.Find(m => m.UID == Logic_IO.olddata.mapid);
			Textinfo.text = "上次在" + (map == null ? "" : map.table.Name) + "的战斗还没有结束，是否继续？";
		}

		void resumeclick()
		{
			FSound.playSound("sound", "soundbtn1");
			BattleSave save = Logic_IO.olddata;
			GData.useRole = GData.GetPlayer(save.playerid);
			GData.useLevel = GData.maplist.Find(m => m.UID == save.mapid);
			close();
			if (GData.useRole == null || GData.useLevel == null)
			{
				Logic_IO.clear();
				return;
			}
			GData.RandomStr = save.RandomStr;
			BattleManager.resume = save;
			FView.close("Ctrl_News");
			FView.close("Ctrl_Black");
			FView.close("Ctrl_Home");
			FView.open("Ctrl_Battle");
		}

		void dropclick()
		{
			FSound.playSound("sound", "soundbtn1");
			Logic_IO.clear();
			close();
		}
	}
}
