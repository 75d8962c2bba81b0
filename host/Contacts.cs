// The physics engine's and the player's animator controller's part, which the stand-in does not simulate: the water meets
// the player's water collider as a solid surface (the player rests on it, with collision messages) until that collider
// turns trigger for a dive, then as a trigger pair; the player's default collider meets the pieces of the chunks that it
// overlaps (a solid piece holds up a player falling onto it); the controller's transitions take the player's animator triggers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Host
{
	public static class Contacts
	{
		static readonly string[] triggers = { "Jump", "StartRoll", "StopRoll", "Land", "HitLow" };
		static Collider2D player, body;
		static bool touching, inside;
		// The pieces that the player's default collider meets, each with whether they meet as a trigger pair.
		static Dictionary<Collider2D, bool> meeting = new Dictionary<Collider2D, bool>();

		// Called after each frame the host runs.
		public static void Step()
		{
			Pieces();
			GameObject sprite = GameObject.FindWithTag(Tags.Player_Sprite), collider = GameObject.FindWithTag(Tags.Player_WaterCollider);
			GameObject waterObject = GameObject.FindWithTag(Tags.Water);
			if (sprite == null || collider == null || waterObject == null) return;
			foreach (string trigger in triggers) sprite.GetComponent<Animator>().ResetTrigger(trigger);

			Collider2D mine = collider.collider2D, water = waterObject.collider2D;
			if (mine != player) { player = mine; touching = inside = false; }
			float depth = water.bounds.max.y - mine.bounds.min.y;
			if (mine.isTrigger || inside)
			{
				if (depth > 0 || inside) Meet(water, mine, true, depth <= 0 ? "Exit" : inside ? "Stay" : "Enter");
				inside = depth > 0 && mine.isTrigger;
				touching = false;
			}
			else if (depth > 0 || touching)
			{
				if (depth > 0) Lift(mine, depth);
				Meet(water, mine, false, depth <= 0 ? "Exit" : touching ? "Stay" : "Enter");
				touching = depth > 0;
			}
		}

		// Enter on the first frame of an overlap, Stay while it lasts, Exit on the first frame after it (or when the pair
		// turns from solid to trigger); pairs set to be ignored do not meet. Physics does not step while time stands still.
		static void Pieces()
		{
			GameObject holder = GameObject.FindWithTag(Tags.Player_DefaultCollider);
			Collider2D me = holder != null ? holder.collider2D : null;
			if (me != body) { body = me; meeting.Clear(); }
			if (me == null || Time.timeScale == 0) return;
			Dictionary<Collider2D, bool> now = new Dictionary<Collider2D, bool>();
			if (me.enabled)
				foreach (Collider2D other in Physics2D.OverlapCircleAll(me.bounds.center, me.bounds.extents.x, Physics2D.AllLayers))
					if (other.attachedRigidbody != me.attachedRigidbody && !other.CompareTag(Tags.Water) && !Physics2D.GetIgnoreCollision(me, other))
						now[other] = me.isTrigger || other.isTrigger;
			foreach (KeyValuePair<Collider2D, bool> left in meeting.Where(m => !now.ContainsKey(m.Key) || now[m.Key] != m.Value).ToArray())
				Meet(left.Key, me, left.Value, "Exit");
			foreach (KeyValuePair<Collider2D, bool> met in now)
			{
				if (!met.Value) HoldUp(met.Key, me);
				bool was;
				Meet(met.Key, me, met.Value, meeting.TryGetValue(met.Key, out was) && was == met.Value ? "Stay" : "Enter");
			}
			meeting = now;
		}

		// A solid piece holds up a player who falls onto it from above, as the water does.
		static void HoldUp(Collider2D piece, Collider2D me)
		{
			if (me.attachedRigidbody.velocity.y <= 0 && me.bounds.center.y >= piece.bounds.max.y) Lift(me, piece.bounds.max.y - me.bounds.min.y);
		}

		// Pushes the player's body up out of a surface, leaving it just touching, and stops its fall.
		static void Lift(Collider2D mine, float depth)
		{
			Rigidbody2D rigidbody = mine.attachedRigidbody;
			rigidbody.transform.position += new Vector3(0, depth - 0.05f, 0);
			if (rigidbody.velocity.y < 0) rigidbody.velocity = new Vector2(rigidbody.velocity.x, 0);
		}

		static void Meet(Collider2D other, Collider2D me, bool trigger, string phase)
		{
			if (trigger) Pair(other, me, "OnTrigger" + phase + "2D", c => c);
			else Pair(other, me, "OnCollision" + phase + "2D", c => new Collision2D(c));
		}

		static void Pair(Collider2D other, Collider2D mine, string message, Func<Collider2D, object> about)
		{
			mine.SendMessage(message, about(other), SendMessageOptions.DontRequireReceiver);
			if (other) other.SendMessage(message, about(mine), SendMessageOptions.DontRequireReceiver);
		}
	}
}
