/*
 * Lights the magnet power-up's child particle effect only while the power-up is active. The
 * duration comes from the magnet upgrade level.
 */
using UnityEngine;

public class MagnetPowerUpController : PowerUpBaseController
{
	private ParticleSystem _magnetFX;
	private float _magnetFXEmissionOn;

	protected override void Awake()
	{
		base.Awake();

		_magnetFX = GetComponentInChildren<ParticleSystem>();

		// The authored emission rate is saved so activation can restore it. Emission starts at
		// zero, so nothing shows before collection.
		_magnetFXEmissionOn = _magnetFX.emissionRate;
		_magnetFX.emissionRate = 0;
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		if(_magnetFX.emissionRate != 0)
		{
			_magnetFX.emissionRate = 0;
		}
	}

	protected override void OnActivatePowerUp()
	{
		base.OnActivatePowerUp();

		EventTracker.Instance.SetEvent("MagnetActive", 0);

		// Restarts the elapsed timer so each new activation runs for its full duration.
		durationControl = 0;

		var powerupsData = PowerUpsManager.Instance.data;

		int level = powerupsData.magnetUpgradeLevel;
		duration = powerupsData.magnetDurationForLevel[level];

		_magnetFX.emissionRate = _magnetFXEmissionOn;
	}

	protected override void OnDeactivatePowerUp()
	{
		base.OnDeactivatePowerUp();

		EventTracker.Instance.SetEvent(Constants.Events.MagnetDeactivated, 0);

		if(_magnetFX.emissionRate != 0)
		{
			_magnetFX.emissionRate = 0;
		}
	}
}
