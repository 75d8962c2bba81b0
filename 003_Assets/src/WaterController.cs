/*
 * Pushes the player up each physics step while the player's water collider stays inside this
 * trigger. The push grows with the player's depth below the top of the box and with upward motion.
 */
using UnityEngine;

public class WaterController : MonoBehaviour
{
	private BoxCollider2D _boxCollider;

	void Awake()
	{
		_boxCollider = GetComponent<BoxCollider2D>();
	}

	void OnTriggerStay2D(Collider2D other)
	{
		if(other.CompareTag(Tags.Player_WaterCollider))
		{
			var player = GameManager.Instance.GetPlayer();

			float yDelta = Mathf.Max(0, (transform.position.y + _boxCollider.size.y / 2) - player.transform.position.y);
			
			Vector2 force = new Vector2(0, -1 * yDelta * player.rigidbody2D.gravityScale * Physics2D.gravity.y);

			if(player.rigidbody2D.velocity.y > 0)
			{
				force.y += 10;
			}

			// Gravity's y is negative, so the raw force points up. Clamping to 15–25 and then
			// scaling by 50 keeps the push between 750 and 1250 upward.
			force.y = Mathf.Clamp(force.y, 15, 25);

			force *= 50;

			player.SendMessage("AddExternalForce", force);
		}
	}
}
