/*
 * Records the Time.time of RampExit, SpinStarted and PointsInASpin events. On each points event,
 * it raises SpinAfterJumpOverRamp with 1 if the spin began less than 2 seconds after a ramp exit.
 */
using UnityEngine;

public class SpinAfterJumpOverRampTracker : ObjectTracker
{
	public float lastJumpOverRamp;
	public float lastSpinStartValue;
	public float lastSpinValue;
	public float lastJumpOverRampChangeTime = -100;
	public float lastSpinStartChangeTime = -100;
	public float lastSpinChangeTime = -100;
	
	public SpinAfterJumpOverRampTracker(Transform player)
		: base(player)
	{
	}

	public override void HitPlayerDown(RaycastHit2D hit2D)
	{

	}

	public override void ReceiveEvent (string eventName, float eventValue)
	{
		if (eventName == "RampExit")
		{
			lastJumpOverRampChangeTime = Time.time;
		}
		else if (eventName == "SpinStarted")
		{
			lastSpinStartChangeTime = Time.time;
		}
		else if (eventName == "PointsInASpin")
		{
			lastSpinChangeTime = Time.time;
			
			// A ramp exit at 10.0, spin start at 11.5 and points at 12.0 passes, since 1.5 < 2.
			// The -100 defaults fail the > 0 test.
			if (lastJumpOverRampChangeTime > 0 && lastSpinChangeTime > 0 
			    && lastJumpOverRampChangeTime < lastSpinStartChangeTime 
			    && lastSpinChangeTime > lastSpinStartChangeTime
					&& lastSpinStartChangeTime - lastJumpOverRampChangeTime < 2)
			{
				EventTracker.Instance.SetEvent("SpinAfterJumpOverRamp", 1);
				GameUtil.Log("SpinAfterJumpOverRamp");
			}
		}
	}
}
