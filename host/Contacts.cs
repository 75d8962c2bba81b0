// The physics engine's and the player's animator controller's part, which the stand-in does not simulate: the water meets
// the player's water collider as a solid surface (the player rests on it, with collision messages) until that collider
// turns trigger for a dive, then as a trigger pair; the controller's transitions take the player's animator triggers.
using System;
using UnityEngine;

namespace Host
{
	public static class Contacts
	{
		static readonly string[] triggers = { "Jump", "StartRoll", "StopRoll", "Land", "HitLow" };
		static Collider2D player;
		static bool touching, inside;

		// Called after each frame the host runs.
		public static void Step()
		{
			GameObject sprite = GameObject.FindWithTag(Tags.Player_Sprite), collider = GameObject.FindWithTag(Tags.Player_WaterCollider);
			GameObject waterObject = GameObject.FindWithTag(Tags.Water);
			if (sprite == null || collider == null || waterObject == null) return;
			foreach (string trigger in triggers) sprite.GetComponent<Animator>().ResetTrigger(trigger);

			Collider2D mine = collider.collider2D, water = waterObject.collider2D;
			if (mine != player) { player = mine; touching = inside = false; }
			float depth = water.bounds.max.y - mine.bounds.min.y;
			if (mine.isTrigger || inside)
			{
				if (depth > 0 || inside) Pair(water, mine, "OnTrigger" + (depth <= 0 ? "Exit" : inside ? "Stay" : "Enter") + "2D", c => c);
				inside = depth > 0 && mine.isTrigger;
				touching = false;
			}
			else if (depth > 0 || touching)
			{
				if (depth > 0)
				{
					Rigidbody2D body = mine.attachedRigidbody;
					body.transform.position += new Vector3(0, depth - 0.05f, 0);
					if (body.velocity.y < 0) body.velocity = new Vector2(body.velocity.x, 0);
				}
				Pair(water, mine, "OnCollision" + (depth <= 0 ? "Exit" : touching ? "Stay" : "Enter") + "2D", c => new Collision2D(c));
				touching = depth > 0;
			}
		}

		static void Pair(Collider2D water, Collider2D mine, string message, Func<Collider2D, object> about)
		{
			mine.SendMessage(message, about(water), SendMessageOptions.DontRequireReceiver);
			water.SendMessage(message, about(mine), SendMessageOptions.DontRequireReceiver);
		}
	}
}
