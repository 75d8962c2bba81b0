/*
 * Detects rides across one platform using the downward ray. A hit on a collider tagged
 * Obstacle_Platform starts a ride. Losing the hit, hitting another tag or reaching a different
 * platform ends the ride, which raises RideOnPlatforms with 1 unless OnBadTouchdown or rising too
 * high marked it bad.
 */
using UnityEngine;

public class RideOnPlatformTracker : ObjectTracker
{
	bool isOverPlatform = false;
	bool badTouchedOnPlatform = false;

	GameObject lastPlatform;

	public RideOnPlatformTracker(Transform player)
		: base(player)
	{
	}

	public override void HitPlayerDown(RaycastHit2D hit2D)
	{

		if (hit2D.collider == null)
		{
			FinishOverPlatform();
			return;
		}
		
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
		if (!isOverPlatform)
		{
			GameUtil.Log("Start OverIsland: - ");
			isOverPlatform = true;
			badTouchedOnPlatform = false;
			lastPlatform = hit2D.collider.gameObject;
		}
		else if (hit2D.collider.gameObject != lastPlatform)
		{
			FinishOverPlatform();
			isOverPlatform = true;
			badTouchedOnPlatform = false;
			lastPlatform = hit2D.collider.gameObject;
		}
		else if (player.position.y - hit2D.point.y > 0.5f)
		{
			badTouchedOnPlatform = true;
		}
	}

	private void FinishOverPlatform()
	{
		if (isOverPlatform)
		{
			if (!badTouchedOnPlatform)
			{
				GameUtil.Log("RideOnPlatforms!");
				EventTracker.Instance.SetEvent("RideOnPlatforms", 1);
			}
			else
			{
				GameUtil.Log("Not RideOnPlatforms!");
			}

			isOverPlatform = false;
			badTouchedOnPlatform = false;
		}
	}

	public override void OnBadTouchdown()
	{
		badTouchedOnPlatform = true;
	}
}
