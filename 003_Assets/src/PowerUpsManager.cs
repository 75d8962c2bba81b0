/*
 * Keeps the one active power-up object, replaces it when another is collected, and starts the
 * on-screen clock animation and sounds for it. Durations come from PowerUpsDataModel, which
 * LoadData must fill before any pickup, indexed by each power-up's upgrade level. When a power-up
 * expires it goes back to the pool and is cleared if it is still the active one. The Instance
 * accessor creates a host object on first use.
 */
using UnityEngine;

public class PowerUpsManager : MonoBehaviour
{
    private static PowerUpsManager _instance;

    public static PowerUpsManager Instance
    {
        get
        {
            if (!_instance)
            {
                // Create GameObject
                GameObject go = SelveFenUtils.NewGameObject("PowerUpsManager", Tags.PowerUpsManager, SelveFenUtils.IconType.Tab, SelveFenUtils.IconColor.Gray); ;

                // Add PowerUps component
                go.AddComponent<PowerUpsManager>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Holds the duration tables and upgrade levels read on every pickup; it stays null until
    /// LoadData runs.
    /// </summary>
    public PowerUpsDataModel data;

    private GameObject _currentPowerUp;

    /// <summary>
    /// Assigned from outside; OnPlayerCollectPowerUp calls it on every pickup.
    /// </summary>
    public PowerUpContainerController PowerUpClock { get; set; }

    private GameObject guiManager;

    void Awake()
    {
        // Configure singleton
        _instance = this;

        // Find GUI Canvas
        guiManager = GameObject.FindGameObjectWithTag(Tags.GUIManager);
    }

    public void LoadData()
    {
        data = PowerUpsDataModel.Load();
    }

    public void OnPlayerCollectPowerUp(GameObject newPowerUp)
    {
        // Destroy current active power up, if any
        if (_currentPowerUp != null)
        {
            // Swapping a frozen clock for a different kind restarts the game clock; swapping it
            // for another frozen clock leaves the clock stopped.
            if (_currentPowerUp.tag == Tags.PowerUps_FrozenClock && newPowerUp.tag != Tags.PowerUps_FrozenClock)
            {
                GameManager.Instance.RunClock = true;
            }

            GameElementsPoolManager.Instance.PoolObject(_currentPowerUp, true);
        }

        _currentPowerUp = newPowerUp;
        SelveFenAnalytics.Instance.OnPowerUpTaken();
        // Start power up animation
        PowerUpEnum enumPower = PowerUpEnum.Magnet;
        // Magnet is the default, so any tag other than FrozenClock or DoubleCoins uses the magnet
        // duration.
        float powerUpTime = ConvertPowerUpTimeToAnimationTime(data.magnetDurationForLevel[data.magnetUpgradeLevel]);
        
        if(_currentPowerUp.tag == Tags.PowerUps_FrozenClock) {
            enumPower = PowerUpEnum.TimeFreeze;
            powerUpTime = ConvertPowerUpTimeToAnimationTime(data.frozenClockDurationForLevel[data.frozenClockUpgradeLevel]);
        }else if (_currentPowerUp.tag == Tags.PowerUps_DoubleCoins) {
            enumPower = PowerUpEnum.DoubleCoin;
            powerUpTime = ConvertPowerUpTimeToAnimationTime(data.doubleCoinsDurationForLevel[data.doubleCoinsUpgradeLevel]);
        }
        
        PowerUpClock.StartPowerUpAnimation(new PowerUpMessage { PowerUp = enumPower, AnimationTime = powerUpTime });

        if (_currentPowerUp.tag == Tags.PowerUps_Magnet)
        {
            MasterAudio.FireCustomEvent("OnActivateMagnetPowerUp");
        }
        else if (_currentPowerUp.tag == Tags.PowerUps_FrozenClock)
        {
            MasterAudio.FireCustomEvent("OnActivateFreezeClockPowerUp");
        }
        else if (_currentPowerUp.tag == Tags.PowerUps_DoubleCoins)
        {
            MasterAudio.FireCustomEvent("OnActivateDoubleCoinsPowerUp");
        }

        MasterAudio.FireCustomEvent("OnShowPowerUpClock");
    }

    /// <summary>
    /// Turns a duration in seconds into the clock's animation value: 10 gives 1, 15 gives 0.68, 20
    /// gives 0.5, 25 gives 0.375. Any other value, checked by exact float equality, gives 1.
    /// </summary>
    private float ConvertPowerUpTimeToAnimationTime(float time)
    {
        if (time == 10)
        {
            return 1;
        }
        else if (time == 15)
        {
            return .68f;
        }
        else if (time == 20)
        {
            return .5f;
        }
        else if (time == 25)
        {
            return .375f;
        }

        return 1;
    }

    public void OnPowerUpTimedUp(GameObject powerUp)
    {
        // Only the matching object is cleared, so an older power-up expiring after being replaced
        // leaves the new one active.
        if (_currentPowerUp == powerUp)
        {
            _currentPowerUp = null;
        }

        GameElementsPoolManager.Instance.PoolObject(powerUp, true);

        MasterAudio.FireCustomEvent("OnHidePowerUpClock");
    }

    public GameObject GetCurrentActivePowerUp()
    {
        return _currentPowerUp;
    }

    public string GetCurrentActivePowerUpTag()
    {
        // Returns an empty string, not null, when no power-up is active.
        return _currentPowerUp != null ? _currentPowerUp.tag : string.Empty;
    }
}
