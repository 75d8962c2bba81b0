/*
 * Stops the game clock while the frozen-clock power-up runs and restarts it when the duration
 * ends. The duration comes from the frozen-clock upgrade level.
 */
using UnityEngine;

public class FrozenClockPowerUpController : PowerUpBaseController
{
	protected override void OnDurationTimeUp()
	{
		// The clock is restarted before the base call, which reports the timeout and deactivates
		// the power-up.
		GameManager.Instance.RunClock = true;
		base.OnDurationTimeUp();
	}

	protected override void OnActivatePowerUp()
	{
		base.OnActivatePowerUp();

		GameManager.Instance.RunClock = false;

		var powerupsData = PowerUpsManager.Instance.data;

		int level = powerupsData.frozenClockUpgradeLevel;
		duration = powerupsData.frozenClockDurationForLevel[level];

		EventTracker.Instance.SetEvent(Constants.Events.TimeFreezeActive, 0);
	}

	protected override void OnDeactivatePowerUp()
	{
		base.OnDeactivatePowerUp();
		EventTracker.Instance.SetEvent(Constants.Events.TimeFreezeDeactivated, 0);
	}
}
