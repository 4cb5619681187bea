using System.Collections;
using UnityEngine;

namespace hotfix
{
	/// <summary>
	/// Counts down GData.user.etime while energy is below its maximum and asks the server for the
	/// new energy (1004) when it runs out.
	/// </summary>
	public class EnergyRefresh
	{
		bool running = false;

		public void start()
		{
			if (running) return;
			running = true;
			ILManager.Instance.DoCoroutine(run());
		}

		IEnumerator run()
		{
			float last = Time.realtimeSinceStartup;
			while (true)
			{
				yield return null;
				if (Time.realtimeSinceStartup - last < 1) continue;
				last += 1;
				if (GData.user.energy >= GData.user.maxEnergy) continue;
				GData.user.etime--;
				if (GData.user.etime <= 0)
				{
					// Asked again in 5 seconds unless the reply sets a new time.
					GData.user.etime = 5;
					Http.send(1004);
				}
			}
		}
	}
}
