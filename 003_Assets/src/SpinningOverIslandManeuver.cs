/*
 * A rolling maneuver that gives points only when a JumpOverIsland activation is seen while it
 * runs. The flag is reset on start and stays set once true. When it is set, CalculatePoints
 * returns the mission level times PointsByJump, floored, so level 3 gives 30.
 */
using UnityEngine;

public class SpinningOverIslandManeuver : RollingManeuver
{
	public bool jumpOverIsland = false;
	public float PointsByJump = 10f;

	public override void SetupManeuver()
	{
		base.SetupManeuver ();
		ManeuverName = "Spinning Over Island";
		maneuverDescription = ManeuverName;
	}

	protected override void OnManeuverStart()
	{
		base.OnManeuverStart ();
		jumpOverIsland = false;
	}

	protected override bool IdentifyManeuverFinish()
	{
		if (!jumpOverIsland) {
			jumpOverIsland = EventTracker.Instance.IsEventActivated("JumpOverIsland", 1);
		}
		return base.IdentifyManeuverFinish ();
	}

	protected override int CalculatePoints (bool playAudio = true)
	{
		if (jumpOverIsland) {
			return Mathf.FloorToInt(MissionManager.Instance.Level * PointsByJump);
		}
		return 0;
	}
}
