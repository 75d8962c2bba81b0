/*
 * Scores a spin. It starts when the player rolls while double jumping, is cancelled by a tumble or
 * by death, and finishes once the player stops rolling and can jump again. The x position at the
 * start is kept so that points can be computed from the distance covered. The other spin maneuvers
 * reuse these rules and change only the start test or the points.
 */
using UnityEngine;

public class RollingManeuver : ScoringManeuver {
	
	public float _maneuverStartPosX;
	public float PointsPerSecondOnDoubleJump = 1.5f;
	public float BaseDoubleJumpTouchdownBonus = 5;
	
	/// <summary>
	/// These are band thresholds for the spin; although named as times, CalculatePoints compares
	/// them with the x distance covered.
	/// </summary>
	protected float MinTime = 2.5f;
	protected float GoodTime = 9.0f;
	protected float GreatTime = 18.0f;
	protected float AwesomeTime = 32.0f;
	protected float LegendaryTime = 50.0f;
	
	public string trickLevelDescription = string.Empty;
	
	public override void SetupManeuver() {
		maneuverPriority = 1;
		base.SetupManeuver();
		
		ManeuverName = I18NManager.languageManager.GetTextValue("Tricks.Text.Spinning");
		maneuverDescription = I18NManager.languageManager.GetTextValue("Tricks.Text.Spinning");
		
	}
	
	protected override bool IdentifyManeuverStart() {
		return playerController.isRolling && playerController.isDoubleJumping;
	}
	
	protected override bool IdentifyManeuverCancel() {
		// player has stumbled
		return playerController.isTumbling || playerController.isDead;
	}
	
	protected override bool IdentifyManeuverFinish() {
		return !playerController.isRolling && playerController.canJump && _isStarted;
	}
	
	protected override void OnManeuverStart() {
		base.OnManeuverStart();
		
		_maneuverStartPosX = playerController.gameObject.transform.position.x;
	}
	
	protected override void OnManeuverCancel () {
		base.OnManeuverCancel();
		
		_maneuverStartPosX = 0;
	}
	
	public override void OnScorePoints (int points)
	{
		base.OnScorePoints(points);
		EventTracker.Instance.SetEvent("PointsInASpin", points);
	}
	
	protected override int CalculatePoints(bool playAudio = true) {
		float distance = playerController.gameObject.transform.position.x - _maneuverStartPosX; // score should be a direct result of this
		float points = 0;
		int pointsInt = 0;		
		
		maneuverDescription = ManeuverName;
		
		// Base points come in steps of 5. A distance of 10 gives 5 × ceil(0.3 × 10) = 15, and a
		// distance of 5 gives 10.
		points += 5f * Mathf.Ceil(PointsPerSecondOnDoubleJump / 5f * distance);		
		
		trickLevelDescription = string.Empty;
		
		// Difficulty based on distance of maneuver, hard but good flips 
		if (distance >= LegendaryTime) {						
			trickLevelDescription = I18NManager.languageManager.GetTextValue("Tricks.Text.Legendary");
			ScoreManager.Instance.totalLegendaryTouchdowns++;
			points += BaseDoubleJumpTouchdownBonus * 4;
			if (playAudio) {
				MasterAudio.FireCustomEvent("OnCommentatorLegendaryTrick");			
			}
		} else if (distance >= AwesomeTime) {
			trickLevelDescription =  I18NManager.languageManager.GetTextValue("Tricks.Text.Awesome");
			ScoreManager.Instance.totalAwesomeTouchdowns++;
			points += BaseDoubleJumpTouchdownBonus * 3;		
			if (playAudio) {
				MasterAudio.FireCustomEvent("OnCommentatorAwesomeTrick");			
			}
		} else if (distance >= GreatTime) {
			trickLevelDescription =  I18NManager.languageManager.GetTextValue("Tricks.Text.Great");
			ScoreManager.Instance.totalGreatTouchdowns++;
			points += BaseDoubleJumpTouchdownBonus * 2;
			if (playAudio) {
				MasterAudio.FireCustomEvent("OnCommentatorGreatTrick");			
			}
		} else if (distance >= GoodTime) {
			trickLevelDescription =  I18NManager.languageManager.GetTextValue("Tricks.Text.Good");
			ScoreManager.Instance.totalGoodTouchdowns++;
			points += BaseDoubleJumpTouchdownBonus;
			if (playAudio) {
				MasterAudio.FireCustomEvent("OnCommentatorGoodTrick");			
			}
		} else if (distance < MinTime) {
			points = 0;
		}
			
		maneuverDescription = ManeuverName;
		points *= MissionManager.Instance.GetReducedLevelMultiplier();
		
		// Rounded up after scaling, so 20 × 1.25 = 25 and 20 × 1.1 = 22.
		pointsInt = Mathf.CeilToInt(points);
		return pointsInt;
	}
	
}
