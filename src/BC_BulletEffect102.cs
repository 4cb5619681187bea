/*
 * Declares a BCom component with an empty constructor and no members of its own.
 */
using UnityEngine;

namespace hotfix
{
	public class BC_BulletEffect102 : BCom
	{
		public BC_BulletEffect102(){
		}
	}
}
