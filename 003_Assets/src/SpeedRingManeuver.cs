/*
 * Event maneuver bound to the JumpThroughRingSpeed event, with a fixed English name and a points
 * multiplier of 3.
 */
using UnityEngine;

public class SpeedRingManeuver : EventManeuver
{

	public override void SetupManeuver()
	{
		base.SetupManeuver("JumpThroughRingSpeed");

		ManeuverName = "Speed Ring Bonus";
		maneuverDescription = ManeuverName;
		PointsMultiplierByEvent = 3;
	}

}
