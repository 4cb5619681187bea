/*
 * Fires bullets in bursts and keeps an aiming object on the player. When the inherited time
 * reaches zero, it is reset from getCD, a burst of getBulletCount bullets is loaded, and the step
 * between bullets is set from GetGap. Each bullet is then launched at getAngle plus a sideways
 * offset that sways back and forth. The aiming object is created on first Update, turned to the
 * last launch angle every frame, and destroyed in destroy.
 */
using System;
using UnityEngine;

namespace hotfix
{
	/// <summary>
	/// 激光（21脸）和子弹一样.
	/// 但在创建的同时创建一个精灵. 精灵永远指向子弹的创建方向
	/// </summary>
	public class BC_PlayerSkill_109: BC_PlayerSkill
	{

		int fsbcount = 0;
		float fsgap = 0.1f; //发射子弹的间隔时间
		float fsangle = 0f;
		/// <summary>
		/// Starting high means nothing is launched before the first burst is loaded.
		/// </summary>
		float fstime = 999f;
		float newfsangle;

		float xzangle = 0f; //新子弹的角度. 每创建一个子弹会向左右偏移
		float xzgap = 2f; //每子弹偏移量

		GameObject qiang;

		public override void Update (float deltaTime)
		{
			base.Update (deltaTime);

			fstime -= deltaTime;

			createQiang ();

			fsangle = this.getAngle ();

			if (time <= 0) 
			{
				time = this.getCD ();
				fscount--; // -1代表无限发
				// Zeroing the shot timer makes the first bullet of a burst leave on this same
				// frame.
				fstime = 0f;

				fsbcount = getBulletCount ();
				fsgap = GetGap ();

				// The offset step scales with burst size. For example, V1 = 10 and 5 bullets give
				// a step of 8, so from offset 0 the shots go out at 0, 8, 16, 8, 0. xzangle is not
				// reset between bursts, so the next burst continues from where this one left off.
				xzgap = usetable.V1 * 4f / fsbcount;
			}

			if (fstime <= 0) 
			{
				fstime = fsgap;
				if (fsbcount > 0) 
				{
					fsbcount--;
					newfsangle = fsangle + xzangle;
					launchBullet (newfsangle, 0, 0);
					xzangle += xzgap;
					// Turning the step toward the centre once the offset passes ±V1 makes the
					// spread sway back instead of drifting further out.
					if (xzangle > usetable.V1) 
					{
						xzgap = -Mathf.Abs(xzgap);
					}
					else if (xzangle < -usetable.V1)
					{
						xzgap = Mathf.Abs(xzgap);
					}
				}
			}

			// 改变qiang的角度
			if (qiang != null) 
			{
				// newfsangle keeps the last launched angle, so the aiming object holds still
				// between shots.
				qiang.transform.rotation = Quaternion.Euler (0f,0f,newfsangle);
			}

			if (isInvalid ()) bgo.removeCom (this);
		}

		// 创建准星
		void createQiang()
		{
			if (qiang == null) 
			{
				qiang =  Res.getGameObject ("ysbullet", "PlayerBullet_1030Qiang");
				qiang.transform.SetParent (BattleManager.instance.player.go.transform);
				qiang.transform.localPosition = new Vector3 (0f, 0f, 0f);
				qiang.transform.localScale = new Vector3 (1f, 1f, 1f);
			}
		}

		public override void destroy ()
		{
			base.destroy ();
			if (qiang != null) 
			{
				UnityEngine.Object.Destroy (qiang);
				qiang = null;
			}
		}
	}

}
