/*
 * Scores a deep spin. It starts while the player rolls at a local y of -3 or below, keeps
 * RollingManeuver's cancel and finish rules, and pays a flat amount.
 */
using UnityEngine;

public class DeepestUnderwaterDiving : RollingManeuver {
	
	public float lowestY = -3;
	public float PointsByJump = 80;
	
	public override void SetupManeuver() {
		base.SetupManeuver();
		ManeuverName = "Deeper Underwater Diving";
		maneuverDescription = ManeuverName;
	}
		
	protected override bool IdentifyManeuverStart() {
		return playerController.isRolling && playerController.gameObject.transform.localPosition.y <= lowestY;
	}
	
	/// <summary>
	/// The flat 80 is scaled by the reduced level multiplier and floored, so a multiplier of 1.5
	/// gives 120.
	/// </summary>
	protected override int CalculatePoints(bool playAudio = true) {
		return Mathf.FloorToInt(MissionManager.Instance.GetReducedLevelMultiplier() * PointsByJump);
	}
	
}
