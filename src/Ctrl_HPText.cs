/*
 * A floating number popup that lives for one unit of Update time under a parent transform. Each
 * frame it shifts by FScene.movepos; when its time runs out it puts itself into a static pool.
 * create takes a pooled instance before building a new one from the prefab, and setData picks
 * which child graphics show from type and colours the text by element.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


namespace hotfix
{
public class Ctrl_HPText
{

	public  GameObject go;

	public Vector3 pos;

	/// <summary>
	/// Remaining lifetime, in the same units as deltaTime; setData resets it to 1 so reused
	/// instances start fresh.
	/// </summary>
	private float time=1;

	public bool canremove=false;

	public Text Text1{get;set;}
	public Text Text2{get;set;}
	public Text Text3{get;set;}
	public Image sb{get;set;}
	public Image gd{get;set;}
	public Image crit{get;set;}



	public void Start(GameObject go)
	{
		this.go=go;
		FC.UIFormat (this, go);
	}

	/// <summary>
	/// Type 1 or 5 shows Text1, type 2 shows Text2 with crit, type 3 shows gd, type 4 shows sb and
	/// type 6 shows Text3.
	/// </summary>
	public void setData(int type,string value,int element)
	{
		time=1;
		canremove=false;
		Text1.text = value;
		Text2.text = value;
		Text1.gameObject.SetActive (type==1||type==5);
		Text2.gameObject.SetActive (type==2);
		Text3.gameObject.SetActive (type==6);
        crit .gameObject .SetActive (type==2);
		gd.gameObject.SetActive (type==3);
		sb.gameObject.SetActive (type==4);
		//伤害或治疗
		if (type < 5) {
			if (element == 0) {
				Text1.color = Color.white;
				Text2.color = Color.white;
			} else {
				Text1.color = new Color (1, 0.5f, 0,1);
				Text2.color = new Color (1, 0.5f, 0,1);
			}
		} else if (type == 5) {
			Text1.color = Color.green;
		}
	}

	public void Update(float deltaTime)
	{
		if (canremove)
			return;

		time -= deltaTime;
		// The stored position is reduced by movepos every frame, so the offset accumulates over
		// the popup's lifetime.
		pos.x -= FScene.movepos.x;
		pos.y -= FScene.movepos.y;
		go.transform.localPosition =pos;
		// Setting canremove stops later Updates, so the node is added to the pool only once.
		if (time <= 0) {
			canremove=true;
			pool.Add (this);
			FView.addPoolNode (go);
		}

	}


	//池，用来存多余的节点
	private static List<Ctrl_HPText> pool=new List<Ctrl_HPText>();

	public static Ctrl_HPText create(Transform tf,float x,float y,int type, string hp, int element)
	{
		Ctrl_HPText hptext =null;
		if (pool .Count>0) {
			hptext = pool [0];
			pool.RemoveAt (0);
		}
		if (hptext == null) {
			hptext = new Ctrl_HPText ();
			hptext.Start (Res.getGameObject ("viewbattle", "HPText"));
		}
		hptext.go.transform.SetParent (tf);
		hptext.go.transform.localPosition = new Vector3 (x, y, 0);
		hptext.go.transform.localScale = new Vector3 (1, 1, 1);
		// pos is read back after localPosition is set, so the drift starts from (x, y, 0).
		hptext.pos=hptext.go.transform.localPosition;
		hptext.setData (type,hp, element);
		return hptext;
	}

}
}
