/*
 * Base for trackers that hold the player transform and supply empty virtual hooks, so each
 * subclass overrides only the ray or event callbacks it needs.
 */
using UnityEngine;

public abstract class ObjectTracker : IEventObserver
{
	protected Transform player;

	public ObjectTracker(Transform player)
	{
		this.player = player;
	}

	public virtual void HitPlayerDown(RaycastHit2D hit2D)
	{ }

	public virtual void HitPlayerUp(RaycastHit2D hit2D)
	{ }

	public virtual void OnPlayerCollidedWithIsland()
	{ }

	public virtual void OnBadTouchdown()
	{ }
	public virtual void ReceiveEvent (string eventName, float eventValue)
	{ }

	public virtual void Restart()
	{ }
}
