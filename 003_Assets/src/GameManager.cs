/*
 * Runs a match's lifecycle and its countdown clock as a scene singleton. Awake and
 * HomeFromGameplay decide whether the tutorial runs, Start schedules CountDownTick every
 * ClockPrecision seconds, and the tick drains RemainingTime only while RunClock is set and time is
 * not frozen. PauseGame, ResumeGame, RestartGameUsingContinue and the ad callbacks switch
 * GameState, Time.timeScale and RunClock together, and the game-over paths offer a continue when
 * second-chance items remain. Sound choices are saved to the storage settings and applied to
 * AudioListener.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

    const string CountDownTickEvent = "CountDownTick";

    public GameObject player;

    public SpriteRenderer playerRenderer;

    public Collider2D playerDefaultCollider;

    private static GameManager _instance = null;

    /// <summary>
    /// Set only in Awake, so this is null until the GameManager component has woken.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            return _instance;
        }
    }

    public GameObject GetPlayer()
    {
        return player;
    }

    public SpriteRenderer GetPlayerRenderer()
    {
        return playerRenderer;
    }

    public Collider2D GetPlayerDefaultCollider()
    {
        return playerDefaultCollider;
    }
    private float _remainingTime;
    public float RemainingTime
    {
        get
        {
            return _remainingTime;
        }
        set
        {
            // Negative values are clamped to 0, so a tick that overshoots, such as 0.05 minus 0.1,
            // leaves 0 rather than a negative time.
            _remainingTime = value;
            if (_remainingTime < 0)
            {
                _remainingTime = 0;
            }
        }
    }
    public bool RunClock { get; set; }
    public bool InitialCountdown { get; set; }
    public float ClockPrecision { get; private set; }
    public float StartingTime { get; set; }
    public GameState GameState { get; set; }
    public static bool IsOnTutorial {get; set;}
    public bool UseHeadStart { get; set; }
    public bool UsedContinue { get; set; }
    public GameObject guiManager;
    private GameState _preAdState; 
    public bool isPlayingAd;
    private int intCount;

    void Awake()
    {
        _instance = this;
        PowerUpsManager.Instance.LoadData();
        GameState = GameState.Home;

        // The tutorial runs until storage records it as played, and never inside the level editor;
        // outside the editor the frozen-time flag is cleared.
        IsOnTutorial = ! Assets.Storage.GameStorageManager.Instance.Settings.HasPlayedTutorial;
        if (LevelEditorGlobals.IsInEditor)
        {
            IsOnTutorial = false;
        }
        else
        {
            LevelEditorGlobals.FreezeTime = false;
        }
        if (IsOnTutorial)
        {
            gameObject.AddComponent<TutorialManager>();
        }
        
        EventTracker.Instance.ClearObservers();
    }

    void Start()
    {
        RunClock = false;
        ClockPrecision = 0.1f;
        StartingTime = 15;
        UsedContinue = false;
        if (IsOnTutorial)
        {
            StartingTime = 15;
        }

        Time.timeScale = 1;
        RemainingTime = StartingTime;
        // The tick repeats every 0.1 s after a 0.1 s delay; from 15 s it takes about 150 running
        // ticks to reach 0.
        InvokeRepeating(CountDownTickEvent, ClockPrecision, ClockPrecision);
    }

    public void StartGame()
    {
        MissionManager.Instance.VerifyCompletedMissions();
        ScoreManager.Instance.ResetScore();

        player.BroadcastMessage("SetupManeuver");

        // InitialCountdown keeps ResumeGame from starting the clock; the tutorial skips it.
        if (IsOnTutorial)
        {
            InitialCountdown = false;
        }
        else
        {
            InitialCountdown = true;
        }

        MissionManager.Instance.RestartIncompleteMissions();
    }

    public void PauseGame()
    {
		MasterAudio.FireCustomEvent("OnPauseGame"); 
        Time.timeScale = 0;
        // During a full-screen ad the game state and clock are left as they are, so
        // OnFullScreenAdResult can restore them.
        if (GameState != GameState.FullScreenAd)
        {
            GameState = GameState.Pause;
            RunClock = false;
        }
    }

    public void OnMissionLevelUpdate()
    {
        guiManager.BroadcastMessage("OnMissionLevelUpdate");
    }

    public void ResumeGame()
    {
		MasterAudio.FireCustomEvent("OnResumeGame");
        Time.timeScale = 1;

        if (GameState != GameState.FullScreenAd)
        {
            GameState = GameState.Play;

            // The clock restarts only when the frozen-clock power-up is inactive, the tutorial, if
            // running, has reached its Time stage, and no initial countdown is pending.
            if (PowerUpsManager.Instance.GetCurrentActivePowerUpTag() != Tags.PowerUps_FrozenClock)
            {
                bool showedManeuver;
                if (IsOnTutorial && TutorialManager.Instance.TutorialState < TutorialStateEnum.Time)
                {
                    showedManeuver = false;
                }
                else
                {
                    showedManeuver = true;
                }


                if (!IsOnTutorial || showedManeuver)
                {
                    if (!InitialCountdown)
                    {
                        RunClock = true;
                    }
                }
            }
        }
    }

    public void HomeFromGameplay()
    {
        GameState = GameState.Home;
        IsOnTutorial = !Assets.Storage.GameStorageManager.Instance.Settings.HasPlayedTutorial;
        if (LevelEditorGlobals.IsInEditor)
        {
            IsOnTutorial = false;
        }
        else
        {
            LevelEditorGlobals.FreezeTime = false;
        }
        // Repeats the Awake and Start setup; TutorialManager is added only when absent, so
        // repeated returns home do not stack components.
        if (IsOnTutorial && GetComponent<TutorialManager>() == null)
        {
            gameObject.AddComponent<TutorialManager>();
        }
        RunClock = false;
        ClockPrecision = 0.1f;
        StartingTime = 15;
        UsedContinue = false;
        ScoreManager.Instance.ResetScore();
        if (IsOnTutorial)
        {
            StartingTime = 15;
        }

        Time.timeScale = 1;
        RemainingTime = StartingTime;
        LevelChunksManager.Instance.Restart();
        FindObjectOfType<ObjectTrackerManager>().Restart();
    }

    private void CountDownTick()
    {
        if (!RunClock || LevelEditorGlobals.FreezeTime)
            return;

        // Reaching 0 calls game over, whose PauseGame clears RunClock, so later ticks return early
        // instead of ending the game again.
        if (RemainingTime <= 0)
        {
            GameOverWithTimesUp();
        }
        else
        {
            RemainingTime -= ClockPrecision;
        }
    }

    private void GameOverWithTimesUp()
    {
        RemainingTime = 0;
        PauseGame();
        guiManager.BroadcastMessage("HideHudScreen");
        int count = Assets.Storage.GameStorageManager.Instance.GetTotalItemCount(GameStore.GameStoreManager.StoreItemType.SecondChanceConsumable);
        // A continue is offered only if a second-chance item is owned and UsedContinue is false;
        // isTimesUp records which game-over path led here.
        if (count > 0 && !UsedContinue)
        {
            guiManager.BroadcastMessage("onShowHeart");
			HeartConsumableController.isTimesUp = true;
        }
        else
        {
			MasterAudio.FireCustomEvent("OnTimeUp"); 
            guiManager.BroadcastMessage("StartTimesUp");
        }
    }

    /// <summary>
    /// Mirrors GameOverWithTimesUp but sets isTimesUp false and, without a continue, goes to
    /// StartGameOver instead of StartTimesUp.
    /// </summary>
    private void GameOverWithDeathByBomb()
    {
        RemainingTime = 0;
        PauseGame();
        guiManager.BroadcastMessage("HideHudScreen");
        int count = Assets.Storage.GameStorageManager.Instance.GetTotalItemCount(GameStore.GameStoreManager.StoreItemType.SecondChanceConsumable);
        if (count > 0 && !UsedContinue)
        {
            guiManager.BroadcastMessage("onShowHeart");
			HeartConsumableController.isTimesUp = false;
        }
        else
        {
            guiManager.BroadcastMessage("StartGameOver");
        }
    }

    private void ShowGameOver()
    {
        ScoreManager.Instance.SyncEvents();


        int count = Assets.Storage.GameStorageManager.Instance.GetTotalItemCount(GameStore.GameStoreManager.StoreItemType.SecondChanceConsumable);
        if (!UsedContinue && count> 0)
        {
			MasterAudio.FireCustomEvent("OnContinueShow"); 

        }
    }

	public void RestartGameUsingContinue()
	{
		GameState = GameState.Play;
        // A continue refills the full StartingTime, restarts the clock unless the frozen-clock
        // power-up is active, and resets the player tint to white.
        RemainingTime = StartingTime;

        if (PowerUpsManager.Instance.GetCurrentActivePowerUpTag() != Tags.PowerUps_FrozenClock)
        {
            RunClock = true;
        }

        Time.timeScale = 1;
		guiManager.BroadcastMessage("ShowHudScreen");
		MasterAudio.FireCustomEvent("OnResumeGame");
		MasterAudio.FireCustomEvent("OnContinueUse"); 
		GetPlayerRenderer ().material.SetColor ("_Color", Color.white);
		GetPlayer ().BroadcastMessage ("RestartGameUsingContinue");
	}

    public void MuteOrUnmuteSound()
    {
        Assets.Storage.Models.Settings settings = Assets.Storage.GameStorageManager.Instance.Settings;
        // On the first call ever, only the AudioInit flag and an enabled setting are stored, and
        // AudioListener is not touched; later calls reapply the stored setting.
        if( ! PlayerPrefs.HasKey("AudioInit"))
        {
            PlayerPrefs.SetInt("AudioInit", 1);
            settings.SoundEnabled = true;
            Assets.Storage.GameStorageManager.Instance.Settings = settings; 
            return;
        }

        if (settings.SoundEnabled)
        {
            SetSound(true);
        }
        else
        {
            SetSound(false);
        }
    }

    public void SetSound(bool soundOn)
    {
        Assets.Storage.Models.Settings settings = Assets.Storage.GameStorageManager.Instance.Settings;
        settings.SoundEnabled = soundOn;
        Assets.Storage.GameStorageManager.Instance.Settings = settings;

        // Turning sound on restores full volume and stops the voice-over bus; turning it off sets
        // the listener volume to 0 without stopping buses.
        if( soundOn)
        {
            AudioListener.volume = 1f;
			MasterAudio.StopBus("[VOICE OVER]");
        }
        else
        {
            AudioListener.volume = 0f;
        }
    }

    public void MuteGameAccordingToSystemMediaPlayer()
    {
        // Only ever mutes; sound is not turned back on when the media player stops.
        if (WindowsPhoneMediaPlayer.Player.State == WindowsPhoneMediaPlayer.Player.MediaState.Playing)
        {
            SetSound(false);
        }
    }

    public void OnShowFullScreenAd()
    {
        // Saves the state so OnFullScreenAdResult can put it back after the ad.
        _preAdState = GameState;
        GameState = GameState.FullScreenAd;
        isPlayingAd = true;
    }

    public void OnFullScreenAdResult()
    {
		MasterAudio.FireCustomEvent("OnPauseGame");
        // ResumeGame runs while GameState is still FullScreenAd, so it only restores timeScale and
        // fires the resume event; the saved state is then put back.
        ResumeGame();
        isPlayingAd = false;
        GameState = _preAdState;
    }
}
