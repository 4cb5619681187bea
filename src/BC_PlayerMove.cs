/*
 * Moves the player's rigidbody each physics step while it lives, along the normalized joystick
 * vector by Speed times the step, and updates movedistance, animation, facing and depth.
 */
using UnityEngine;

namespace hotfix
{
	public class BC_PlayerMove : BCom
	{
		public BC_Player player;
		private Vector2 velocity = Vector2.zero;
		private float timeseppd = 0f;

		public override void FixedUpdate (float deltaTime)
		{
			if (player.isdead) return;
			movePosition(deltaTime);
		}
		
		//移动
		private void movePosition (float deltaTime) {
			// Normalize changes GData.yaogan in place; Speed 5 over a 0.02 s step moves 0.1 units.
			GData.yaogan.Normalize();
			if (GData.yaogan == Vector2.zero) {
				player.playAction(0);
			} else {
				player.playAction(1);
				timeseppd = player.property.Speed * deltaTime;
				velocity.x = GData.yaogan.x * timeseppd;
				velocity.y = GData.yaogan.y * timeseppd;
				player.rb2D.MovePosition(player.rb2D.position + velocity);

                player.movedistance += timeseppd;
			}

			if (GData.yaogan.x < 0f) {
				player.setFX(-1f);
			} else if (GData.yaogan.x > 0f){
				player.setFX(1f);
			}
			player.setZ();
		}

		public override void destroy ()
		{
			base.destroy ();
			player = null;
		}
	}
}
