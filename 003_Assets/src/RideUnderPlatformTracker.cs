/*
 * Detects rides beneath one platform using the upward ray. A collider above tagged
 * Obstacle_Platform starts a ride, and losing it, hitting another tag or reaching a new platform
 * ends it. The ride raises RideUnderPlatfowmWhileTouchingWater with 1 unless OnBadTouchdown or any
 * hit of the downward ray marked it bad in the meantime.
 */
using UnityEngine;

public class RideUnderPlatformTracker : ObjectTracker
{
	bool isUnderPlatform = false;
	bool badTouchedOnPlatform = false;
	
	GameObject lastPlatform;

	public RideUnderPlatformTracker(Transform player)
		: base(player)
	{
	}

	public override void HitPlayerDown(RaycastHit2D hit2D)
	{
		// The manager calls this before HitPlayerUp on each tick, so the check uses the state from
		// the previous tick. Any collider below counts, whether tagged or not.
		if (isUnderPlatform && hit2D.collider != null && hit2D.collider.gameObject != null)
		{

			GameUtil.Log("RideUnderPlatformTracker - " + hit2D.collider.gameObject.name);
			badTouchedOnPlatform = true;
		}
		
	}
	public override void HitPlayerUp(RaycastHit2D hit2D)
	{

		if (hit2D.collider == null)
		{
			FinishOverPlatform();
			return;
		}

		GameUtil.Log("RideUnderPlatformTracker::HitPlayerUp");

		if (hit2D.collider.gameObject.CompareTag(Tags.Obstacle_Platform))
		{
			StartOverPlatform(hit2D);
		}
		else
		{
			FinishOverPlatform();
		}
	}
	
	private void StartOverPlatform(RaycastHit2D hit2D)
	{
		if (!isUnderPlatform)
		{
			GameUtil.Log("Start UnderPlatform: - ");
			isUnderPlatform = true;
			badTouchedOnPlatform = false;
			lastPlatform = hit2D.collider.gameObject;
		}
		else if (hit2D.collider.gameObject != lastPlatform)
		{
			FinishOverPlatform();
			isUnderPlatform = true;
			badTouchedOnPlatform = false;
			lastPlatform = hit2D.collider.gameObject;
		}
	}
	
	private void FinishOverPlatform()
	{
		if (isUnderPlatform)
		{
			if (!badTouchedOnPlatform)
			{
				GameUtil.Log("RideUnderPlatforms!");
				EventTracker.Instance.SetEvent("RideUnderPlatfowmWhileTouchingWater", 1);
			}
			else
			{
				GameUtil.Log("Not RideUnderPlatforms!");
			}
			
			isUnderPlatform = false;
			badTouchedOnPlatform = false;
			// Cleared so the next upward hit starts a fresh ride.
			lastPlatform = null;
		}
	}
	
	public override void OnBadTouchdown()
	{
		GameUtil.Log("RideUnderPlatformTracker - OnBadTouchdown");
		badTouchedOnPlatform = true;
	}
}
