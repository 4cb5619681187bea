/*
 * Shows a boss speech bubble that lives for 3 seconds. create reuses an instance from a static
 * pool or builds a new "BossSay" object, then reparents and positions it. Ctrl_Battle's saylist
 * ticks Update until `canremove` is set. At that point the instance returns to the pool and its
 * object goes to FView.addPoolNode.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

namespace hotfix{
public class Ctrl_BossSay
{
	public GameObject go;
	public Text Textsay{ get; set; }
	private float time=3;
	public bool canremove=false;
	public bool deadsay=false;
	private static List<Ctrl_BossSay> pool=new List<Ctrl_BossSay>();
	public Vector3 pos;
	public void Start(GameObject go)
	{
		this.go=go;
		FC.UIFormat(this,go);
	}
	public void setData(string value)
	{
		time=3;
		canremove=false;
		deadsay=false;
		Textsay.text=value;
	}
	public void Update(float deltaTime)
	{
		if(canremove)return;
		time-=deltaTime;
		if(deadsay)
		{
			// A bubble flagged `deadsay` shifts against FScene.movepos every frame.
			pos.x-=FScene.movepos.x;
			pos.y-=FScene.movepos.y;
		}
		go.transform.localPosition=pos;
		if(time<=0){
			canremove=true;
			pool.Add(this);
			FView.addPoolNode(go);
		}
	}
	public static Ctrl_BossSay create(Transform tf,float x,float y,string say){
		Ctrl_BossSay t=null;
		if(pool.Count>0){
			t=pool[0]; 
			pool.RemoveAt(0);
		}
		if(t==null){
			t=new Ctrl_BossSay();
			t.Start(Res.getGameObject("viewbattle","BossSay"));
		}
		t.go.transform.SetParent(tf);
		t.go.transform.localPosition=new Vector3(x,y, 0);
		t.go.transform.localScale = new Vector3(1,1, 1);
		t.pos=t.go.transform.localPosition;
		t.setData(say);
		return t;
	}
}
}
