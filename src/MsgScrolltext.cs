/*
 * Scrolls text leftwards: setText puts it at x 240, and each run moves it to 240 minus elapsed
 * time times speed. canremove is set once x passes -240 minus the text's width.
 */
namespace hotfix
{
	using UnityEngine;
	using UnityEngine.UI;
	
	public class MsgScrolltext
	{
		
		public GameObject go;
		private RectTransform rect;
		private float speed = 60;
		float time = 0;
		Vector3 v3 = new Vector3(0,0,0);
		float closepos = -1500f;
		public bool canremove = false;

		public Text Textmsg {
			get;
			set;
		}
		public void Start(GameObject go)
		{
			this.go = go;
			FC.UIFormat(this,go);
			// Start must come before setText, which writes through rect.
			rect = Textmsg.GetComponent<RectTransform>();
		}

		public void setText(string value,float speed)
		{
			Textmsg.text = value;
			this.speed = speed;
			v3.x = 240f;
			time = 0;
			canremove = false;
			rect.localPosition = v3;
		}
		
		public void run(float deltaTime)
		{
			time+=deltaTime;
			v3.x = 240 - time*speed;
			rect.localPosition = v3;
			// Example: width 500 gives -740, reached at speed 70 after (240+740)/70 = 14 seconds.
			closepos = -240f - rect.sizeDelta.x;
			if(v3.x<closepos)
				canremove = true;
		}
		
		public void Destroy()
		{
			GameObject.Destroy(go);	
		}
	}
}
