/*
 * One UI layer. addChild parents a view under this layer's go, sizes it to the full FView.w by
 * FView.h panel and records it in vblist; removeChild moves it under layer 0 and drops it from the
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace hotfix
{
	public class ViewLayer
	{
		public int layer = 0;
		public GameObject go;
		public List<ViewBase> vblist = new List<ViewBase> ();

		public void addChild(ViewBase view)
		{
			view.go.transform.SetParent(go.transform);
			RectTransform rect = view.go.GetComponent<RectTransform> ();
			rect.localPosition = Vector3.zero;
			rect.localScale = Vector3.one;
			rect.sizeDelta = new Vector2 (FView.w, FView.h);
			vblist.Add (view);
		}

		public void removeChild(ViewBase view)
		{
			// Layer 0 is created inactive by FView.setRoot, so removed views end up hidden.
			view.go.transform.SetParent (FView.getLayer (0).go.transform);
			vblist.Remove (view);
		}
	}
}
