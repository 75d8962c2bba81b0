/*
 * While the player's default collider touches the ramp, pushes the player along its facing
 * direction every physics step and tells the player's parent hierarchy to show its trail.
 */
using UnityEngine;

public class RampPlatformController : MonoBehaviour
{
	private float _forceMagnitute = 1500f;

	void OnCollisionStay2D(Collision2D collision)
	{
		if(collision.collider.CompareTag(Tags.Player_DefaultCollider))
		{
			var player = GameManager.Instance.GetPlayer();

			Vector2 force = player.transform.right * _forceMagnitute;

			player.SendMessage("AddExternalForce", force);
			player.transform.parent.BroadcastMessage("ShowTrail");
		}
	}
}
