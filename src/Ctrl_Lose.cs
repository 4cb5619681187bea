/*
 * A defeat popup. On open it names the monster recorded as the killer. Buttonhuo plays a sound
 * and, when rewardVideo returns 0, closes and calls playerDeadSelect(1). Buttonexit closes and
 * opens Ctrl_Win.
 */
using UnityEngine;
using UnityEngine.UI;

namespace hotfix
{
public class Ctrl_Lose:ViewBase
{
		public Text Textdead{get;set;}
		public Button Buttonhuo{get;set;}
		public Button Buttonexit{get;set;}
		public override void init()
		{
		layer=6;
			name="Ctrl_Lose";
			bag="viewbattle";
			prefab="View_Lose";
		}

		protected  override void Start()
		{
			Buttonhuo.onClick.AddListener (fuhuoclick);
			Buttonexit.onClick.AddListener (exitclick);
		}

		protected  override void onOpen()
		{
			// This reads killMonster.Name, so the killer has to be recorded before this view
			// opens.
			Textdead.text = "你倒在 <color=#FF2500>" + BattleManager.instance.info.killMonster.Name + " </color>的伤害之下";
		}

		private void fuhuoclick()
		{
			FSound.playSound ("sound", "soundbtn1");
            SDK.rewardVideo(202,(int r) => {
                if (r == 0)
                {
		close ();
		BattleManager.instance.ctrlbattle.playerDeadSelect (1);
                }
            });
		}

		private void exitclick()
		{
			FSound.playSound ("sound", "soundbtn1");
		close ();
		FView.open ("Ctrl_Win");
		}
	}
}
