/*
 * Scores a high spin. It starts while the player rolls at a local y of 2.8 or above, and otherwise
 * ends like any RollingManeuver.
 */
using UnityEngine;

public class HighestJumpManeuver : RollingManeuver {
	
	public float highestY = 2.8f;
	public float PointsByJump = 50;
	
	public override void SetupManeuver() {
		base.SetupManeuver();
		ManeuverName = "Highest Jump";
		maneuverDescription = ManeuverName;		
	}
	
	protected override bool IdentifyManeuverStart() {
		return playerController.isRolling && playerController.gameObject.transform.localPosition.y >= highestY;
	}
	
	/// <summary>
	/// The flat 50 is scaled by the reduced level multiplier and floored, so a multiplier of 1.2
	/// gives 60.
	/// </summary>
	protected override int CalculatePoints(bool playAudio = true) {
		return Mathf.FloorToInt(MissionManager.Instance.GetReducedLevelMultiplier() * PointsByJump);
	}
	
}
