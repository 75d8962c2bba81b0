/*
 * Sets the double-coins power-up's duration from its upgrade level when it is collected, and
 * reports its activation and its timeout to the event tracker.
 */
using UnityEngine;

public class DoubleCoinsPowerUpController : PowerUpBaseController
{
	protected override void OnActivatePowerUp()
	{
		base.OnActivatePowerUp();

		var powerupsData = PowerUpsManager.Instance.data;

		int level = powerupsData.doubleCoinsUpgradeLevel;

		duration = powerupsData.doubleCoinsDurationForLevel[level];

		EventTracker.Instance.SetEvent("DoubleCoinActive", 0);
	}

	protected override void OnDurationTimeUp()
	{
		base.OnDurationTimeUp();
		EventTracker.Instance.SetEvent("DoubleCoinDeactivated", 0);
	}
}
