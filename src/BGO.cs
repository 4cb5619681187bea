/*
 * A game object built from components. type holds one of the Type_ constants, and comlist holds
 * the BCom components that Update and FixedUpdate drive in reverse order. addCom creates a
 * component, links it back to this object, gives it an id from the shared counter and starts it.
 * removeCom and destroy tear components down, and the canremove flag set by destroy stops all
 * further updates.
 */
using System.Collections.Generic;

namespace hotfix
{
	public class BGO
	{
		public const int Type_Player = 1;
		public const int Type_Monster = 2;
		public const int Type_PlayerBullet = 11;
		public const int Type_MonsterBullet = 12;
		public const int Type_Item = 21;
		public const int Type_MF = 100; //场景机关
		public const int Type_PlayerShadow = 101; //玩家残影

		/// <summary>
		/// Shared by every BGO and component, so objects and components draw their ids from one
		/// sequence.
		/// </summary>
		static int useid = 0;
		public int gid = 0;
		public int type = 0;

		public bool canremove = false;

		public List<BCom> comlist = new List<BCom> ();

		public BGO()
		{
			gid = getID ();
		}

		public void FixedUpdate(float deltaTime)
		{
			if (canremove) 
				return;
			
			// Walks backwards so a component that removes itself during its own update does not
			// skip the next one, and stops once a component has destroyed the object.
			for (int i = comlist.Count-1; i >= 0 && !canremove; i--) 
			{
				comlist [i].FixedUpdate (deltaTime);
			}
		}

		public void Update(float deltaTime)
		{
			if (canremove) 
				return;
			
			for (int i = comlist.Count-1; i >= 0 && !canremove; i--) 
			{
				comlist [i].Update (deltaTime);
			}		
		}


		public void destroy()
		{
			for (int i = 0; i < comlist.Count; i++) 
			{
				comlist [i].destroy ();
			}
			comlist.Clear ();

			//防止在遍历的时候 
			//调用这个destroy方法 
			//会导致comlist.Count修改
			canremove = true;
		}



		public T addCom<T>() where T : BCom, new()
		{
			T com = new T ();
			com.bgo = this;
			com.gid = getID ();
			comlist.Add (com);
			com.Start ();
			return com;
		}


		/// <summary>
		/// Only a component that is in this list is destroyed and unlinked; any other component is
		/// ignored.
		/// </summary>
		public void removeCom(BCom com)
		{
			for (int i = 0; i < comlist.Count; i++) 
			{
				if (comlist [i] == com) 
				{
					com.destroy ();
					com.bgo = null;
					comlist.Remove (com);
					return;
				}
			}
		}

		/// <summary>
		/// Returns the first match in insertion order, counting subclasses of T, or null when
		/// nothing matches.
		/// </summary>
		public T getCom<T>() where T:BCom
		{
			for (int i = 0; i < comlist.Count; i++) 
			{
				if (comlist [i] is T) 
				{
					return comlist[i] as T;
				}
			}
			return null;
		}

		public static int getID()
		{
			//可能超出int的最大值2147483647
			//导致负数
			useid++;
			return useid;
		}
	}
}
