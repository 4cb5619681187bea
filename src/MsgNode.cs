/*
 * A plain toast: run only counts time down from 3 seconds, and MsgManager.run destroys it once
 * time reaches zero or below.
 */
using UnityEngine.UI;
using UnityEngine;

namespace hotfix
{
	public class MsgNode
	{

		public GameObject go;
		public float time = 3;

		public Text Textmsg {
			get;
			set;
		}
		public void Start(GameObject go)
		{
			this.go = go;
			FC.UIFormat(this,go);
		}

		public void setText(string value)
		{
			Textmsg.text = value;
		}

		public void run(float deltaTime)
		{
			time -= deltaTime;
		}

		public void Destroy()
		{
			GameObject.Destroy(go);	
		}
	}
}
