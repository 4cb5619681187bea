/*
 * Makes a set of buttons act like tabs. Each node forwards its button's click, with its index, to
 * changePage. changePage shows s1 on buttons with that index and s2 on all others, then passes the
 * index to the owner's callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace hotfix
{
	/// <summary>
	/// 按钮组. 切换图片的按钮组
	/// </summary>
	public class ButtonGroup
	{
		List<ButtonGroupNode> btnlist = new List<ButtonGroupNode>();
		Sprite s1;
		Sprite s2;
		Action<int> callback;

		public ButtonGroup(Sprite s1, Sprite s2, Action<int> callback)
		{
			this.s1 = s1;
			this.s2 = s2;
			this.callback = callback;
		}

		public void addBtn(Button btn, int index)
		{
			btnlist.Add (new ButtonGroupNode (btn, index, changePage));
		}

		/// <summary>
		/// Can also be called from code to pick a tab; the callback still fires when no button has
		/// that index.
		/// </summary>
		public void changePage(int index)
		{
			for (int i = 0; i < btnlist.Count; i++) 
			{
				if (btnlist [i].index == index) {
					btnlist [i].img.sprite = s1;
				} else {
					btnlist [i].img.sprite = s2;
				}
			}

			callback (index);
		}
	}

	class ButtonGroupNode
	{
		public Button btn;
		public Image img;
		public int index;
		Action<int> callback;

		public ButtonGroupNode(Button btn, int index, Action<int> callback)
		{
			this.btn = btn;
			this.index = index;
			this.callback = callback;

			img = btn.GetComponent<Image> ();

			btn.onClick.AddListener (btnclick);
		}

		void btnclick()
		{
			callback (index);
		}
	}
}
