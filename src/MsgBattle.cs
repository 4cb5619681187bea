/*
 * Shows a boss countdown: run subtracts deltaTime from time and rewrites the text with the whole
 * seconds left, truncated, so 15.9 shows as 15; MsgManager removes it.
 */
namespace hotfix
{
	using UnityEngine;
	using UnityEngine.UI;
	
	public class MsgBattle
	{
		
		public GameObject go;
		public float time = 15.5f;
		
		public Text Textmsg {
			get;
			set;
		}
		public void Start(GameObject go)
		{
			this.go = go;
			FC.UIFormat(this,go);
		}

		public void setText()
		{
			int value = (int)time;
			Textmsg.text = "首领已击败"+value+"秒后离开";
		}
		
		public void run(float deltaTime)
		{
			time -= deltaTime;
			setText ();
		}
		
		public void Destroy()
		{
			GameObject.Destroy(go);	
		}
	}
}
