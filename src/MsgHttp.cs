/*
 * Holds a fixed network warning whose text uses a rich-text colour tag; it has no timer and stays
 * until MsgManager destroys it.
 */
namespace hotfix
{
	using UnityEngine;
	using UnityEngine.UI;
	
	public class MsgHttp
	{
		
		public GameObject go;
		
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
			Textmsg.text = "你的<color=#FFB500>网络链接不稳定</color>，可能无法获取战利品。（重连中...)";
		}
		
		public void Destroy()
		{
			GameObject.Destroy(go);	
		}
	}
}
