/*
 * Static scene state. follow copies a target's x and y onto the camera, keeping z at -1000, and
 * stores the distance moved since the last call in movepos. init puts the camera back at the
 * origin and resets the previous position.
 */
using UnityEngine;

namespace hotfix
{
	public class FScene
	{
		public static float w = 600;
		public static float h = 300;
		public static float halfw = 300;
		public static float halfh = 150;

		/// <summary>
		/// 相机坐标. 策划配置的chushixy中的数据, 已经是相机坐标
		/// </summary>
		public static Vector3 v3 = new Vector3 (0, 0, -1000);

		public static GameObject root;

		public static void setRoot(GameObject go)
		{
			root = go;
		}



		public static Vector2 movepos = Vector2.zero;
		static Vector2 oldpos = Vector2.zero;

		/// <summary>
		/// 将摄像机跟随一个指定的GameObject
		/// go只能是主角gameobject（哪怕是主角的影子也不行, 会导致摄像机晃动
		/// </summary>
		/// <param name="go">Go.</param>
		public static void follow(GameObject go)
		{
			v3.x = go.transform.position.x;
			v3.y = go.transform.position.y;
			Camera.main.transform.position = v3;

			// For example, if the camera was at (10, 5) and the target is now at (12, 5), movepos
			// becomes (2, 0).
			movepos.x = v3.x - oldpos.x;
			movepos.y = v3.y - oldpos.y;

			oldpos.x = v3.x;
			oldpos.y = v3.y;
		}

		/// <summary>
		/// 初始化, 在bg切换的时候需要调用
		/// </summary>
		public static void init()
		{
			v3.x = 0;
			v3.y = 0;
			Camera.main.transform.position = v3;
			oldpos = Vector2.zero;
		}

	}
}
