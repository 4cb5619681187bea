/*
 * Static helpers. log sends every message to GameCommon.showmsg regardless of type. UIFormat fills
 * a view's public properties from a GameObject tree: it lists the root and then all descendants
 * depth first, matches each property to the first node with the same name, and assigns either that
 * node's GameObject or its component of the property's type.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

namespace hotfix
{
	/// <summary>
	/// 函数类
	/// </summary>
	public class FC
	{
		/// <summary>
		/// 错误打印
		/// </summary>
		public static void log(int type, string msg)
		{
			//0 调试信息
			//1 错误信息
			//2 提示信息
			//3 重要信息，清除后才能继续游戏
			GameCommon.showmsg (msg);
		}


        public static void UIFormat(object view, GameObject go)
		{
			GO a;
			a.list = new List<Transform> ();
			a.list.Add (go.transform);

			getAllNode (go.transform, a.list);

			Type type1 = view.GetType ();
			PropertyInfo[] infos = type1.GetProperties ();
			for (int i = 0; i < infos.Length; i++) 
			{
				//GameObject
				//Sprite
				//Text
				Transform target = getNodeByName (infos [i].Name, ref a);
				if (target != null) {


					//看看是什么类型的property
					//判断是不是GameObject类型的
					if (infos[i].PropertyType == typeof(GameObject)) 
					{
						infos[i].SetValue (view, target.gameObject);
					} 
					else 
					{
						// If the node has no component of that type, GetComponent gives null, and
						// null is assigned.
						infos [i].SetValue (view, target.GetComponent (infos [i].PropertyType));
					}

				}

			}

		}


        //遍历所有节点
        static void getAllNode(Transform t, List<Transform> list)
        {
            int num = t.childCount;
            for (int i = 0; i < num; i++)
            {
                list.Add(t.GetChild(i));
                getAllNode(t.GetChild(i), list);
            }
        }
		
		/// <summary>
		/// With duplicate names, the node earliest in the list wins: the root first, then
		/// depth-first pre-order.
		/// </summary>
		static Transform getNodeByName(string pname, ref GO a)
		{
			for (int i = 0; i < a.list.Count; i++) 
			{
                if (a.list[i].name == pname)
                {
                    return a.list[i];
                }
			}
			return null;
		}


        struct GO
        {
            public List<Transform> list;
        }

	}
}
