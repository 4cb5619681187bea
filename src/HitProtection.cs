/*
 * Pairs a gid with a time for the protection given after a collision.
 */
using UnityEngine;

namespace hotfix
{
	/// <summary>
	/// 碰撞保护. 碰撞后会给一定的保护时间. 减少被打死的可能
	/// </summary>
	public class HitProtection
	{
		public int gid = 0;
		public float time = 0;

		public HitProtection(int gid, float time)
		{
			this.gid = gid;
			this.time = time;
		}
	}
}
