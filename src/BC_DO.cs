/*
 * Binds a GameObject to this component and runs FC.UIFormat on both.
 */
using UnityEngine;

namespace hotfix
{
	/// <summary>
	/// do
	/// </summary>
	public class BC_DO : BCom
	{
		public GameObject go;

		public virtual void initGO(GameObject go)
		{
			this.go = go;
			FC.UIFormat (this, go);
		}
	}
}
