/*
 * Does two jobs on every start check. It adds distance-based score as the player moves right, and
 * it fires a maneuver each time the player passes the next 100-unit mark, which finishing then
 * raises.
 */
using UnityEngine;

public class ReachingMilestone : ScoringManeuver {
	
	private float lastXPos = 0f;
	
	private float nextMilestone = 100f;
	
	public override void SetupManeuver() {
		base.SetupManeuver();
		
		lastXPos = playerController.gameObject.transform.position.x;
		nextMilestone = 100f;
		
		isShowingText = false;
	}
	
	protected override bool IdentifyManeuverStart() {
		// Gains smaller than 1/Level build up until they pass it. With Level 2 the threshold is
		// 0.5, and a gain of 1.3 adds floor(2 × 1.3) = 2 points.
		float threshold = 1.0f/MissionManager.Instance.Level;
		
		// During the countdown the reference position follows the player, so that movement earns
		// nothing.
		if (GameManager.Instance.InitialCountdown) {
			lastXPos = playerController.gameObject.transform.position.x;
		} else if (playerController.gameObject.transform.position.x - lastXPos > threshold) {
			int accDistance = Mathf.FloorToInt(MissionManager.Instance.Level * (playerController.gameObject.transform.position.x - lastXPos));
			lastXPos = playerController.transform.position.x;
			
			ScoreManager.Instance.totalScore += accDistance;
		}
		
		// Each milestone is reached once; finishing raises nextMilestone by 100.
		_isStarted = playerController.gameObject.transform.position.x > nextMilestone;
		return _isStarted;
	}
	
	protected override bool IdentifyManeuverCancel() {
		return false;
	}
	
	protected override bool IdentifyManeuverFinish() {
		// Once she reaches it, finish
		return true;
	}
	
	protected override void OnManeuverCancel () {
	}
	
	protected override void OnManeuverFinish () {
		_isStarted = false;
		nextMilestone += 100f;
	}
}
