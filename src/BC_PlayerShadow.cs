/*
 * A short-lived sprite that sorts by depth like the player. It destroys its owner object once time
 * runs out and reports angle 0 to skills that follow it.
 */
using UnityEngine;

namespace hotfix
{
	public class BC_PlayerShadow : BC_DO
	{
		public GameObject body {get;set;}
		public Vector3 bodypos = Vector3.zero;
		public Vector3 bodyscale = Vector3.one;
		public int invalid = 0; //0有效 1无效
		public float time = 1f;

		public override void initGO (GameObject go)
		{
			base.initGO (go);
			bodypos = body.transform.localPosition;
		}

		public override void destroy ()
		{
			Object.Destroy(go);
		}

		public override void Update (float deltaTime)
		{
			time -= deltaTime;
			if (time <= 0f) {
				bgo.destroy();
			} else setZ();
		}

		public void setZ () {
			// The +1 puts it 0.01 further back in z than the player at the same height.
			bodypos.z = go.transform.position.y - FScene.v3.y + 1f;
			bodypos.z *= 0.01f;
			
			body.transform.localPosition = bodypos;
		}
		
		public void setFX (float value) {
			bodyscale.x = value;
			body.transform.localScale = bodyscale;
		}
		
		public float getAngle () {
			return 0f;
		}
	}
}
