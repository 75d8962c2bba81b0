/*
 * A rolling maneuver that starts only while the player is both underwater and rolling. It has
 * priority 2 and a minimum time of 0.1, and its trick text is hidden.
 */
using UnityEngine;

public class UnderWaterSpinningManeuver : RollingManeuver
{

	public override void SetupManeuver()
	{
		base.SetupManeuver ();
		this.maneuverPriority = 2;
		this.PointsPerSecondOnDoubleJump = 1f;
		BaseDoubleJumpTouchdownBonus = 1.5f;

		ManeuverName = I18NManager.languageManager.GetTextValue("Tricks.Text.UnderwaterSpinning");
		MinTime = 0.1f;

		isShowingText = false;
	}

	protected override bool IdentifyManeuverStart ()
	{
		return (playerController.isUnderWater && playerController.isRolling);
	}
}
