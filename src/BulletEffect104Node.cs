/*
 * Places a loaded prefab under the given transform at local (bx, by), with z set to by times
 * 0.001; destroy removes it.
 */
using UnityEngine;

namespace hotfix
{
	//表现-子弹-多圈环绕
	public class BulletEffect104Node
	{
		public GameObject go;
		
		public void create(Transform tf,string prefabname,float bx,float by){
			go = Res.getGameObject("ysbullet",prefabname);
			go.transform.SetParent(tf);
			go.transform.localPosition = new Vector3(bx,by,by * 0.001f);
			go.transform.localScale = Vector3.one;
		}		
		
		public void destroy(){
			GameObject.Destroy(go);
		}
	}
}
