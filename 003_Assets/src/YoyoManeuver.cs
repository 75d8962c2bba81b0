/*
 * A variant of the underwater spin that pays only after the sequence underwater, surfaced,
 * underwater again within one run of the maneuver. OnManeuverUpdate moves underWaterCount from 0
 * up to 3 through those states, and start and cancel set it back to 0. CalculatePoints returns 0
 * below 3; otherwise it returns the base points, always without audio.
 */
using UnityEngine;

public class YoyoManeuver : UnderWaterSpinningManeuver
{
	
	int underWaterCount = 0;
	public override void SetupManeuver() {
		base.SetupManeuver ();

		maneuverPriority = 4;
		PointsPerSecondOnDoubleJump = 0.1f;
		BaseDoubleJumpTouchdownBonus = 2f;
		ManeuverName = I18NManager.languageManager.GetTextValue("Tricks.Text.YoYo");

		isShowingText = false;
	}

	protected override void OnManeuverStart() {
		base.OnManeuverStart ();
		underWaterCount = 0;
	}

	protected override void OnManeuverUpdate ()
	{
		base.OnManeuverUpdate ();

		if (playerController.isUnderWater && underWaterCount == 0) {
			underWaterCount=1;
		} else if (!playerController.isUnderWater && underWaterCount == 1) {
			underWaterCount=2;
		} else if (playerController.isUnderWater && underWaterCount == 2) {
			underWaterCount=3;
		}
	}

	protected override void OnManeuverCancel ()
	{
		base.OnManeuverCancel ();
		underWaterCount = 0;
	}

	protected override int CalculatePoints (bool playAudio = true)
	{
		if (underWaterCount < 3) return 0;
		return base.CalculatePoints (false);
	}
}
