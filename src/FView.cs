/*
 * Static UI manager. register initializes views and keeps them in viewlist; run and fixedrun drive
 * them each frame, and open and close find them by name. Views sit under layers kept in layerlist,
 * sorted by layer number, with each layer's sibling order matching the list so higher numbers
 * render above lower ones. setRoot must be called before any layer is used: it creates layers 0
 * and 1, both inactive, and layer 1 is the hidden parent that addPoolNode uses.
 */
using UnityEngine;
using System.Collections.Generic;

namespace hotfix
{
	public class FView
	{                
		static List<ViewBase> viewlist = new List<ViewBase>();
		static List<ViewLayer> layerlist = new List<ViewLayer>();

		/// <summary>
		/// UI根节点. ui根节点的大小策划定义成600*300
		/// 会通过分辨率上的不同进行等比缩放成全屏
		/// 播放器界面上下两边的颜色就是摄像机的backgroundColor
		/// </summary>
		public static GameObject root;

		/// <summary>
		/// ui面板宽度
		/// </summary>
		public static float w = 600f;

		/// <summary>
		/// ui面板高度
		/// </summary>
		public static float h = 300f;

		/// <summary>
		/// UIManager里面的缩放系数已经同步到这里
		/// </summary>
		public static float zoom = 1f;

		/// <summary>
		/// 注册一个ViewBase,主要是init()初始化一下
		/// 添加到管理列表
		/// </summary>
		public static void register(ViewBase view)
		{
			view.init ();
			viewlist.Add (view);
		}

		public static void setRoot(GameObject go)
		{
			root = go;
			createLayer (0, false);
			createLayer (1, false);
		}

		public static void fixedrun(float deltaTime)
		{
			for (int i = 0; i < viewlist.Count; i++) {
				viewlist [i].fixedrun (deltaTime);
			}
		}

		/// <summary>
		/// 开始同帧调度
		/// 服务器端通知后，客户端会被调用
		/// </summary>
		public static void run(float deltaTime)
		{
			for (int i = 0; i < viewlist.Count; i++) {
				viewlist [i].run (deltaTime);
			}
		}

		/// <summary>
		/// 打开指定的面板
		/// </summary>
		/// <param name="viewname">Viewname.</param>
		public static void open(string viewname)
		{
			ViewBase view = getView (viewname);
			if (view == null) {
				FC.log (3, "FView.open():找不到" + viewname);
			} else
				view.open ();
		}

		public static void close(string viewname)
		{
			ViewBase view = getView (viewname);
			if (view == null) {
				FC.log (3, "FView.open():找不到" + viewname);
			} else
				view.close ();
		}

		public static ViewBase getView(string viewname)
		{
			for (int i = 0; i < viewlist.Count; i++) {
				if (viewlist [i].name == viewname) {
					return viewlist [i];
				}
			}
			return null;
		}

		/// <summary>
		/// 在资源释放的时候调用这个接口
		/// 将暂时不适用的 UI预制对象隐藏
		/// </summary>
		/// <param name="go">Go.</param>
		public static void addPoolNode(GameObject go)
		{
			 go.transform.SetParent (getLayer (1).go.transform);
		}


		/// <summary>
		/// Returns the layer with that number, creating it active if it does not exist, so asking
		/// for any new number adds a layer.
		/// </summary>
		public static ViewLayer getLayer(int layerindex)
		{
			ViewLayer vlaye = null;
			for (int i = 0; i < layerlist.Count; i++) 
			{
				if (layerlist [i].layer == layerindex) {
					vlaye = layerlist [i];
					break;
				}
			}
			if (vlaye == null) {
				vlaye = createLayer (layerindex, true);
			}
			return vlaye;
		}

		/// <summary>
		/// 关闭指定层上的UI面板
		/// </summary>
		public static void closeLayer(int layer)
		{
			ViewLayer vlaye = getLayer (layer);
			// Walks backwards so the loop still holds if close takes the view out of vblist.
			for (int i = vlaye.vblist.Count - 1; i >= 0; i--) 
			{
				vlaye.vblist [i].close ();
			}
		}

		/// <summary>
		/// 关闭所有层上的UI面板
		/// </summary>
		public static void closeAll()
		{
			for (int i = 0; i < layerlist.Count; i++) 
			{
				closeLayer (layerlist [i].layer);
			}
		}

		private static ViewLayer createLayer(int layerindex, bool active)
		{
			ViewLayer vlaye = new ViewLayer ();
			vlaye.layer = layerindex;

			vlaye.go = new GameObject ();
			vlaye.go.name = "layer_" + layerindex.ToString();

			RectTransform rt = vlaye.go.AddComponent<RectTransform> ();
			// Needs root, which is why setRoot has to run first.
			rt.parent = root.transform;
			rt.localPosition = Vector3.zero;
			rt.localScale = Vector3.one;
			rt.sizeDelta = new Vector2 (FView.w, FView.h);

			vlaye.go.SetActive (active);

			// Inserts before the first layer with a larger number. For example, existing layers 0,
			// 1, 5 plus a new 3 become 0, 1, 3, 5; an equal number goes after the existing one.
			int index = layerlist.Count;
			for (int i = 0; i < layerlist.Count; i++) 
			{
				if (layerindex < layerlist [i].layer) {
					index = i;
					break;
				}
			}
			layerlist.Insert (index, vlaye);

			// Resets every sibling index to its list position so the hierarchy order follows the
			// layer numbers.
			for (int i = 0; i < layerlist.Count; i++) 
			{
				layerlist[i].go.transform.SetSiblingIndex (i);
			}

			return vlaye;
		}
	}
}
