using UnityEngine;
using UnityEngine.UI;

namespace hotfix
{
	/// <summary>The top bar of the home screens: energy, gold, the time to the next energy point, and a button to buy energy.</summary>
	public class Ctrl_HomeTopRight
	{
		public Text Textenergy { get; set; }
		public Text Textgold { get; set; }
		public Text Texttime { get; set; }
		public Button ButtonAddTili { get; set; }

		public Ctrl_HomeTopRight(GameObject go)
		{
			FC.UIFormat(this, go);
			ButtonAddTili.onClick.AddListener(() => FView.open("Ctrl_AddTili"));
		}

		public void Update(float deltaTime)
		{
			Textenergy.text = GData.user.energy + "/" + GData.user.maxEnergy;
			Textgold.text = GData.user.gold.ToString();
			Texttime.text = GData.user.energy < GData.user.maxEnergy ? Logic_Time.getTimeFM(GData.user.etime) : "";
		}
	}
}
