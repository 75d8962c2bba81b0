/*
 * Rewards a spin that ends on a platform. RollingManeuver's start test stays, a landing outside a
 * platform also cancels, and finishing needs the LandedOnPlatform event.
 */
using UnityEngine;

public class LandingOnPlatformManeuver : RollingManeuver {
	
	public bool landingOnPlatformAfterManeuver = false;	
	public float PointsByJump = 60;
	public bool goodMovementWithoutLanding = true;
	
	public override void SetupManeuver() {
		base.SetupManeuver();
		
		ManeuverName = "Landing on Platform";
		maneuverDescription = ManeuverName;
	}
	
	protected override bool IdentifyManeuverCancel() {
		return base.IdentifyManeuverCancel() || EventTracker.Instance.IsEventActivated("LandedOutsidePlatform", 3);
	}
	
	protected override bool IdentifyManeuverFinish() {
		// The flag is refreshed on every finish check. CalculatePoints reads it and pays nothing
		// unless the last check saw the landing.
		landingOnPlatformAfterManeuver = EventTracker.Instance.IsEventActivated("LandedOnPlatform", 1);		
		return base.IdentifyManeuverFinish() && landingOnPlatformAfterManeuver;
	}
	
	protected override int CalculatePoints(bool playAudio = true) {
		if (!landingOnPlatformAfterManeuver) {
			return 0;
		}
		
		// This uses the full level multiplier rather than the reduced one, floored: 2 × 60 = 120.
		return Mathf.FloorToInt(MissionManager.Instance.GetLevelMultiplier() * PointsByJump);
	}	
}
