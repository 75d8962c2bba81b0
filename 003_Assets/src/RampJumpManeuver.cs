/*
 * An EventManeuver tied to the JumpOverRamp event. Its scored points are logged and stored as the
 * PointsInASpinAfterRampJump event.
 */
using UnityEngine;

public class RampJumpManeuver : EventManeuver {
	
	public override void SetupManeuver() {
		base.SetupManeuver("JumpOverRamp");
		
		ManeuverName = "Ramp Jump Bonus";
		maneuverDescription = ManeuverName;
	}
	
	public override void OnScorePoints(int points) {
		GameUtil.LogWarning("RampJumpManeuver: OnScorePoints: " + points);
		EventTracker.Instance.SetEvent("PointsInASpinAfterRampJump", points);
	}
	
}
