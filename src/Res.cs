/*
 * Prefabs load through Engine.LoadLayout; sprites and audio load through Resources.Load at bag +
 * "/" + name, so bag acts as a folder.
 */
using UnityEngine;

namespace hotfix
{
	/// <summary>Loads assets by bag (asset bundle) and name.</summary>
	public class Res
	{
		public static GameObject getGameObject(string bag, string name)
		{
			return Engine.LoadLayout(bag, name);
		}

		public static Sprite getSprite(string bag, string name)
		{
			return Resources.Load<Sprite>(bag + "/" + name);
		}

		public static AudioClip getAudio(string bag, string name)
		{
			return Resources.Load<AudioClip>(bag + "/" + name);
		}
	}
}
