/*
 * Tracks which UI screen is showing and moves between screens by broadcasting messages to this
 * object and its children. When the gameplay camera has to move, the next screen is shown from a
 * callback passed to the camera's up or down message. _currentScreen and _lastScreen form a
 * one-step history that the back button and the coins-pack and payment handlers read to decide
 * where to return. A run goes from OnStartGame through an optional interstitial to StartRun, the
 * countdown and OnCountDownFinished. It ends in OnGameOver, and restarting or going home both pass
 * through ResetGameplayState. Setup waits half a second and then runs the daily-streak check,
 * which shows either the calendar or the normal startup.
 */
using UnityEngine;
using System.Collections;
using System;

public class GUIManager : MonoBehaviour
{
    private const string DEBUG_TAG = "GUIManager => ";

    private GuiScreen _currentScreen;
    private GuiScreen _lastScreen;

    /// <summary>
    /// Set in Awake and null before it; if several instances wake, the last one is kept.
    /// </summary>
    private static GUIManager _instance = null;

    public SmoothFollowCamera followCamera;
    public GameObject gameplayCamera;
    public GameObject player;
    public GameObject jetFriend;

    /// <summary>
    /// Screen that was last before the payment screen opened. OnPaymentScreenHide copies it back
    /// into _lastScreen, and GoToLastScreen reads it to choose between the coins pack and game
    /// over.
    /// </summary>
    private GuiScreen previousPayment;

    private Action _backButtonCallback = null;

    private bool justPaused = false;

    public ManeuverCanvasController TricksTextCanvas { get; set; }

    public static GUIManager Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
        _currentScreen = GuiScreen.Home;
    }

    void Update()
    {
        // Escape on the home screen is ignored, so back only acts on the other screens.
        if (_currentScreen != GuiScreen.Home)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                GoToLastScreen();
            }
        }
    }

    void OnApplicationStartUp()
    {
        SocialManager.Initialize(this, () => {
            SocialManagerSignIn();
        });
    }

    void Setup()
    {
        AdColonyManager.Instance.Configure();

        gameplayCamera = GameObject.FindWithTag(Tags.MainCamera);
        // The coroutine is started by its name, so renaming SetupScreens would stop it from
        // running.
        StartCoroutine("SetupScreens");
    }

    IEnumerator SetupScreens()
    {
        // WaitForSeconds counts scaled time, so this delay does not finish while Time.timeScale is
        // 0.
        yield return new WaitForSeconds(0.5f);
        onCheckPlayerActiveDays();
    }

    void SetCurrentScreen(GuiScreen screen)
    {
        // Only one step of history is kept. For example, Home → Store → CoinsPack leaves
        // _lastScreen as Store, and Home is forgotten.
        _lastScreen = _currentScreen;
        _currentScreen = screen;
    }

    #region Home Screen

    void OnPlayButtonClicked()
    {
        // BroadcastMessage also reaches this component's OnStartGame synchronously. When no ad
        // plays, StartRun has already set Game, so the next line leaves both current and last as
        // Game.
        BroadcastMessage("OnStartGame");
        SetCurrentScreen(GuiScreen.Game);
    }

    void OnShopButtonClicked(GuiScreen screen)
    {
        // The store appears only after the camera finishes moving down, but the screen state
        // changes at once.
        gameplayCamera.SendMessage("OnGamePlayCameraDown", 
            new Action(() => {
                BroadcastMessage("ShowStoreScreen", screen);
            })
        );
        SetCurrentScreen(GuiScreen.Store);
    }
        

    void OnStoreHomeButtonClicked()
    {
        GoToLastScreen();
    }

    /// <summary>
    /// Works in two stages. It first hides whatever screen is current, then picks the screen to
    /// show from _lastScreen. The Credits check is a separate if, so after credits hide the target
    /// selection below still runs.
    /// </summary>
    private void GoToLastScreen()
    {
        if (_currentScreen == GuiScreen.Missions)
        {
            BroadcastMessage("OnMissionScreenHide");
        }
        else if (_currentScreen == GuiScreen.Settings)
        {
            BroadcastMessage("OnSettingsScreenHide");
        }
        else if (_currentScreen == GuiScreen.Store)
        {
            BroadcastMessage("HideStoreScreen");
        }
        if (_currentScreen == GuiScreen.Credits)
        {
            BroadcastMessage("OnHideCredits");
        }
        
        // After pausing or resuming, _lastScreen holds Game or Pause, which no branch below
        // matches, so nothing more happens.
        if (_currentScreen == GuiScreen.Game)
        {
            OnPauseClicked();
        }
        else if (_currentScreen == GuiScreen.Pause)
        {
            BroadcastMessage("HidePauseCanvas");
            BroadcastMessage("ResumeCountDownAnimation", SendMessageOptions.DontRequireReceiver);
            OnPauseScreenResumeButtonClicked();
        }
        else if (_currentScreen == GuiScreen.GameOver)
        {
            OnGameOverScreenHomeButtonClicked();
            return;
        }
        // Example: current Store, last Home. The store hides, the camera rises, home shows and
        // current becomes Home.
        if (_lastScreen == GuiScreen.Home)
        {
            // On the coins pack opened from home, back keeps the coins pack with last still Home.
            // Leaving it goes through OnCoinsPacksBackButtonClicked.
            if (_currentScreen == GuiScreen.CoinsPack)
            {
                SetCurrentScreen(GuiScreen.CoinsPack);
                _lastScreen = GuiScreen.Home;
                return;
            }

            gameplayCamera.SendMessage("OnGamePlayCameraUp",
            new Action(() =>
                {
                    BroadcastMessage("OnHomeScreenShow");
                })
            );

            SetCurrentScreen(GuiScreen.Home);
        }

        else if (_lastScreen == GuiScreen.GameOver)
        {
            if (_currentScreen == GuiScreen.Store || _currentScreen == GuiScreen.Ranking)
            {

                gameplayCamera.SendMessage("OnGamePlayCameraUp",
                    new Action(() =>
                        {
                            BroadcastMessage("OnShowGameOver");
                        })
                );

                SetCurrentScreen(GuiScreen.GameOver);
            }
            else if (_currentScreen == GuiScreen.CoinsPack)
            {
                // If the payment screen was opened from game over, back shows the coins pack
                // again. Otherwise game over is shown and previousPayment is set to CoinsPack, so
                // a later press from game over goes home.
                if (previousPayment == GuiScreen.GameOver)
                {
                    BroadcastMessage("OnCoinsPacksScreenShow");
                }
                else
                {
                    BroadcastMessage("OnShowGameOver");
                    SetCurrentScreen(GuiScreen.GameOver);
                    previousPayment = GuiScreen.CoinsPack;
                }
            }
        }
        else if (_lastScreen == GuiScreen.CoinsPack)
        {
            // Back on the payment screen opened from the coins pack does nothing here; Payment is
            // not among the screens hidden above.
            if (_currentScreen == GuiScreen.Payment)
                return;

            // GameState tells whether the coins pack was reached from home or from a finished run.
            if (GameManager.Instance.GameState == GameState.Home)
            {

                gameplayCamera.SendMessage("OnGamePlayCameraUp",
                    new Action(() =>
                        {
                            BroadcastMessage("OnHomeScreenShow");
                        })
                );

                SetCurrentScreen(GuiScreen.Home);
            }
            else
            {

                gameplayCamera.SendMessage("OnGamePlayCameraUp",
                    new Action(() =>
                        {
                            BroadcastMessage("OnShowGameOver");
                        })
                );

                SetCurrentScreen(GuiScreen.GameOver);
            }
        }
        else if(_lastScreen == GuiScreen.Settings)
        {
            BroadcastMessage("OnSettingsScreenShow");
            SetCurrentScreen(GuiScreen.Settings);
            _lastScreen = GuiScreen.Home;
        }
    }

    private void ShopScreenNotEnoughCoins()
    {
        // Missing coins always lead to the coins-pack screen, whatever screen is current.
        OnGetCoinsButtonClicked();
    }

    void OnMissionsButtonClicked()
    {
        BroadcastMessage("OnHomeScreenHide");
        gameplayCamera.SendMessage("OnGamePlayCameraDown", 
            new Action(() => {
                BroadcastMessage("OnMissionScreenShow");
            })
        );
        SetCurrentScreen(GuiScreen.Missions);
    }

    void OnMissionsHomeButtonClicked()
    {
        BroadcastMessage("OnMissionScreenHide");
        gameplayCamera.SendMessage("OnGamePlayCameraUp",
                                   new Action(() =>
                                       {
                                           BroadcastMessage("OnHomeScreenShow");
                                       })
        );
        SetCurrentScreen(GuiScreen.Home);
    }

    void OnGetCoinsButtonClicked()
    {
        // Stays false on the home path; the fade is turned on only when the coins pack opens over
        // game over or pause.
        bool showFade = false;

        BroadcastMessage("OnHomeScreenHide");
        BroadcastMessage("OnGetCoinsHide");

        if (_currentScreen == GuiScreen.Home)
        {
            // State is set before the camera moves, so _lastScreen is Home for the back handler.
            SetCurrentScreen(GuiScreen.CoinsPack);
            gameplayCamera.SendMessage("OnGamePlayCameraDown",
                                       new Action(() =>
                                           {
                                               BroadcastMessage("OnCoinsPacksScreenShow", showFade);
                                           })
            );
        }
        else 
        {
            if (_currentScreen == GuiScreen.Store)
                BroadcastMessage("HideStoreScreen");
            else if (_currentScreen == GuiScreen.Missions)
                BroadcastMessage("OnMissionScreenHide");
            else if (_currentScreen == GuiScreen.Settings)
                BroadcastMessage("OnSettingsScreenHide");
            else if (_currentScreen == GuiScreen.GameOver)
            {
                BroadcastMessage("HideGameOver");
                showFade = true;
            }
            else if (_currentScreen == GuiScreen.Pause)
            {
                BroadcastMessage("HidePauseCanvas");
                showFade = true;
            }
            
            BroadcastMessage("OnCoinsPacksScreenShow", showFade);
            // Called after the hide so that _lastScreen records the screen just hidden, for
            // example Pause. OnCoinsPacksBackButtonClicked uses it to return there.
            SetCurrentScreen(GuiScreen.CoinsPack);
            
        }
    }

    /// <summary>
    /// Returns to the screen saved in _lastScreen. For the store, the origin passed to
    /// ShowStoreScreen comes from GameState, because the original origin is not kept.
    /// </summary>
    void OnCoinsPacksBackButtonClicked()
    {
        if (_lastScreen == GuiScreen.Home)
        {
            gameplayCamera.SendMessage("OnGamePlayCameraUp",
                new Action(() => {
                    BroadcastMessage("OnHomeScreenShow");
                })
            );
            SetCurrentScreen(GuiScreen.Home);
        }
        else if (_lastScreen == GuiScreen.Missions)
        {
            BroadcastMessage("OnMissionScreenShow");
            SetCurrentScreen(GuiScreen.Missions);
        }
        else if (_lastScreen == GuiScreen.Store)
        {
            if (GameManager.Instance.GameState == GameState.Home)
            {
                BroadcastMessage("ShowStoreScreen", GuiScreen.Home);
            }
            else
            {
                BroadcastMessage("ShowStoreScreen", GuiScreen.GameOver);
            }
            SetCurrentScreen(GuiScreen.Store);
        }
        else if (_lastScreen == GuiScreen.Settings)
        {
            BroadcastMessage("OnSettingsScreenShow");
            SetCurrentScreen(GuiScreen.Settings);
        }
        else if (_lastScreen == GuiScreen.GameOver)
        {
            BroadcastMessage("OnShowGameOver");
            SetCurrentScreen(GuiScreen.GameOver);
        }
        else if (_lastScreen == GuiScreen.Pause)
        {
            // If already on Pause, nothing changes. Otherwise pause shows again, and both fields
            // end as Pause, so a later back resumes the game.
            if (_currentScreen != GuiScreen.Pause)
            {
                BroadcastMessage("ShowPauseCanvas");
                SetCurrentScreen(GuiScreen.Pause);
                _lastScreen = GuiScreen.Pause;
            }
        }

        // The get-coins widget is shown again on every path, even when no branch above matched.
        BroadcastMessage("OnGetCoinsShow");
    }

    void OnCalendarScreenHide()
    {
        // Calendar and congratulations both continue to startup. The broadcast also reaches this
        // component's OnApplicationStartUp, which initializes social sign-in.
        BroadcastMessage("OnApplicationStartUp");
    }

    void OnCongratulationsScreenHide()
    {
        BroadcastMessage("OnApplicationStartUp");
    }

    #endregion

    #region Ranking Screen

    void OnRankingButtonClicked(GuiScreen screen)
    {
    }

    void OnRankingScreenHomeButtonClicked()
    {
    }

    #endregion

    #region Settings Screen

    /// <summary>
    /// The screen state changes at once, but settings appears only after the camera finishes moving
    /// down.
    /// </summary>
    void OnSettingsButtonClicked()
    {
        gameplayCamera.SendMessage("OnGamePlayCameraDown", 
            new Action(() => {
                BroadcastMessage("OnSettingsScreenShow");
            })
        );
        SetCurrentScreen(GuiScreen.Settings);
        BroadcastMessage("OnGetCoinsHide");
    }

    void OnSettingsHomeButtonClicked()
    {
        // The press is ignored unless settings is current, for example while credits are open.
        if (_currentScreen == GuiScreen.Settings)
        {
            SetCurrentScreen(GuiScreen.Home);
            gameplayCamera.SendMessage("OnGamePlayCameraUp",
                new Action(() => {
                    BroadcastMessage("OnHomeScreenShow");
                })
            );
        }
    }

    void OnSettingsScreenCreditsClicked()
    {
        if (_currentScreen == GuiScreen.Settings)
        {
            SetCurrentScreen(GuiScreen.Credits);
            BroadcastMessage("OnShowCredits");
        }

    } 

    /// <summary>
    /// The fields are written directly instead of through SetCurrentScreen, so _lastScreen becomes
    /// Home rather than Credits, and the next back from settings goes home.
    /// </summary>
    void OnCreditsBackButtonClicked()
    {
        if (_currentScreen == GuiScreen.Credits)
        {
            _currentScreen = GuiScreen.Settings;
            _lastScreen = GuiScreen.Home;
            BroadcastMessage("OnSettingsScreenShow");
        }
    }

    #endregion

    #region League Screen

    void OnRankingLeagueButtonClicked(object league)
    {
    }

    void OnLeagueSystemBackButtonClicked()
    {
        // Signed-in players see the platform leaderboard; others get a message box offering
        // sign-in.
        if (SocialManager.Authenticated)
        {
            SocialManager.ShowLeaderBoardUI();
        }
        else
        {
            // The message goes through this component's OnRequiredMessageBox, which re-broadcasts
            // it as ShowMessageBox. Only the first button has a callback.
            BroadcastMessage("OnRequiredMessageBox", 
                new MessageBoxData()
                {
                    message = "You must be signed in into Play Games account to access Ranking!",
                    isUsing2Buttons = true,
                    button1Name = "Sign In",
                    button2Name = "No, Thanks",
                    callbackButton1 = () => {
                        Invoke("SocialManagerSignIn", 1.0f);
                    }
                }
            );
        }
    }

    void OnHomeAchievementsButtonClicked()
    {
        SocialManager.ShowAchievementsUI();
    }

    #endregion

    #region Game Screen

    /// <summary>
    /// Reached through the OnStartGame broadcast. When an interstitial plays, StartRun is passed as
    /// its completion callback, so the run starts after the ad.
    /// </summary>
    void OnStartGame()
    {
        if (WillShowInterstialAdBeforeRun())
        {
            return;
        }

        StartRun();
    }

    /// <summary>
    /// Order matters. The state becomes Play and the camera follow is enabled before the countdown
    /// starts. In the tutorial there is no countdown, so OnCountDownFinished runs at once, even
    /// before GameManager.StartGame. Player input stays blocked until the countdown finishes.
    /// </summary>
    private void StartRun()
    {
        SetCurrentScreen(GuiScreen.Game);
        GameManager.Instance.GameState = GameState.Play;

        followCamera.enabled = true;

        MasterAudio.FireCustomEvent("OnGameStart");

        if (!GameManager.IsOnTutorial)
        {
            BroadcastMessage("StartCountDown");
            GameManager.Instance.GetPlayer().SendMessage("BlockPlayerInput");
        }
        else
            OnCountDownFinished();

        GameManager.Instance.StartGame();

        if (!GameManager.IsOnTutorial)
        {
            BroadcastMessage("OnShowUseConsumables");
        }
    }

    /// <summary>
    /// The counter rises on every run start, and the ad plays only when the count equals the
    /// threshold and an ad is available. Example: with a threshold of 3, the third start plays it.
    /// This method never resets the counter, so if no ad is ready on that run, later runs don't
    /// match.
    /// </summary>
    private bool WillShowInterstialAdBeforeRun()
    {
        AdColonyManager.Instance.RunCountsControl++;

        if (AdColonyManager.Instance.RunCountsControl == AdColonyManager.Instance.MinRunCountToShowInterstitial 
        && AdColonyManager.Instance.HasInterstitialAdAvailable)
        {
            AdColonyManager.Instance.PlayInterstitialVideo(StartRun);

            return true;
        }
        return false;
    }

    /// <summary>
    /// Screen state is set first so that _lastScreen records the screen the coins pack was opened
    /// from.
    /// </summary>
    public void onRequiredCoinsPackScreen()
    {
        SetCurrentScreen(GuiScreen.CoinsPack);
        BroadcastMessage("OnMissionScreenHide");
        BroadcastMessage("OnGetCoinsHide");
        BroadcastMessage("OnCoinsPacksScreenShow");
    }

    void OnRequiredMessageBox(MessageBoxData data)
    {
        BroadcastMessage("ShowMessageBox", data);
    }

    /// <summary>
    /// Adds the coins from the run to the stored player and assigns it back through the property.
    /// OnTimesUpFinished also ends here.
    /// </summary>
    void OnGameOver()
    {
        Assets.Storage.Models.Player plyr = Assets.Storage.GameStorageManager.Instance.Player;
        plyr.Coins += ScoreManager.Instance.totalCoinsCollected;
        SelveFenAnalytics.Instance.OnGameOver();
        Assets.Storage.GameStorageManager.Instance.Player = plyr;

        // The missions completed in the run are shown first; that screen then raises the level when all three are
        // done and shows game over.
        BroadcastMessage("OnCompletedMissionScreenShow");
        BroadcastMessage("HideHudScreen");
        BroadcastMessage("HideManeuverScreen");
        BroadcastMessage("HideCheckpointCanvas");
        BroadcastMessage("HidePowerUpContainer");
        BroadcastMessage("OnHideUseConsumables");
        SetCurrentScreen(GuiScreen.GameOver);
    }

    void OnCountDownFinished()
    {
        // A countdown that finishes after the state has left Game, for example during a pause, is
        // ignored.
        if (_currentScreen == GuiScreen.Game)
        {
            GameManager.Instance.InitialCountdown = false;

            GameManager.Instance.GetPlayer().SendMessage("EnablePlayerInput");

            if (!GameManager.IsOnTutorial)
            {
                GameManager.Instance.RunClock = true;

				// Random chunk generation starts only when the level-editor playlist is null or
				// empty.
				if (LevelEditorGlobals.chunkPlaylist == null || LevelEditorGlobals.chunkPlaylist.Count <= 0)
                    LevelChunksManager.Instance.StartGeneratingRandomly();

                BroadcastMessage("OnHideUseConsumables");
            }
            else
            {
                LevelChunksManager.Instance.StartGeneratingTutorial();
                SendMessage("StartTutorial");
            }

            // The flag is cleared so the head start applies to this one run only.
            if (GameManager.Instance.UseHeadStart)
            {
                GameManager.Instance.UseHeadStart = false;
                GameManager.Instance.GetPlayer().SendMessage("BeginHeadStartSpeed");
                GameManager.Instance.GetPlayer().transform.parent.BroadcastMessage("ShowTrail");
                LevelChunksManager.Instance.RemoveChunksAndAddHeadStart();
                GameManager.Instance.RemainingTime = 25.0f;
            }
        }
    }

    void OnTimesUpFinished()
    {
        OnGameOver();
    }
        
    /// <summary>
    /// The pause screen message is always sent, but the state and the game pause change only during
    /// gameplay.
    /// </summary>
    void OnPauseClicked()
    {
        BroadcastMessage("OnShowPauseScreen");
        if (_currentScreen == GuiScreen.Game)
        {
            SetCurrentScreen(GuiScreen.Pause);
            GameManager.Instance.PauseGame();
        }
    }

    void OnPauseScreenRestartButtonClicked()
    {
        // The game is resumed before the reset and restart start a new run.
        GameManager.Instance.ResumeGame();
        RestartGame();
    }

    void OnPauseScreenResumeButtonClicked()
    {
        BroadcastMessage("OnResumeGame");
        if (_currentScreen == GuiScreen.Pause)
        {
            SetCurrentScreen(GuiScreen.Game);
            GameManager.Instance.ResumeGame();
        }
    }

    void OnPauseScreenHomeButtonClicked()
    {
        BroadcastMessage("HideManeuverScreen");
        BroadcastMessage("HideCheckpointCanvas");
        BroadcastMessage("HidePowerUpContainer");
        BroadcastMessage("OnHideUseConsumables");
        BroadcastMessage("HideImageIndicator");
        ShowHomeScreen();
    }

    /// <summary>
    /// Losing focus during gameplay pauses the game, unless an ad is playing. On regaining focus
    /// while paused, the pause audio event is fired again.
    /// </summary>
    void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus) {
           
            if (_currentScreen == GuiScreen.Pause)
            {
                MasterAudio.FireCustomEvent("OnPauseGame");
            }
                

        }
        else if (_currentScreen == GuiScreen.Game && !GameManager.Instance.isPlayingAd)
        {
            BroadcastMessage("HideHudScreen");
            BroadcastMessage("OnShowPauseScreen");
            SetCurrentScreen(GuiScreen.Pause);
            GameManager.Instance.PauseGame();
        }
    }

    void OnHomeScreenStoreButtonClicked()
    {
        BroadcastMessage("OnHomeScreenHide");
        // Passing Home as the origin lets GoToLastScreen and the store return to the home screen.
        OnShopButtonClicked(GuiScreen.Home);
    }

    void OnHomeRankingButtonClicked()
    {
        if (SocialManager.Authenticated)
        {
            SocialManager.ShowLeaderBoardUI();
        }
        else
        {
            BroadcastMessage("OnRequiredMessageBox", 
                new MessageBoxData()
                {
                    message = "You must be signed in with your Google account to access Ranking!",
                    isUsing2Buttons = true,
                    button1Name = "Sign In",
                    button2Name = "No, Thanks",
                    callbackButton1 = () => {
                        Invoke("SocialManagerSignIn", 1.0f);
                    }
                }
            );
        }
    }

    void SocialManagerSignIn()
    {
        // Once sign-in completes, the sign-in button visibility is refreshed across the UI.
        SocialManager.SignIn(() => {
            BroadcastMessage("UpdateGoogleSignInButtonVisibility");
        });
    }
        
    void OnGameOverScreenRestartButtonClicked()
    {
        BroadcastMessage("HideGameOver");
        RestartGame();
    }

    void OnGameOverScreenStoreButtonClicked()
    {
        BroadcastMessage("HideGameOver");
        OnShopButtonClicked(GuiScreen.GameOver);
    }

    void OnGameOverScreenRankingButtonClicked()
    {
        OnLeagueSystemBackButtonClicked();
    }

    void OnGameOverScreenHomeButtonClicked()
    {
        BroadcastMessage("HideGameOver");
        ShowHomeScreen();
    }

    /// <summary>
    /// Sets Time.timeScale to 0 before resetting the player, companion, camera and score. Time
    /// stays frozen until other code changes it.
    /// </summary>
    private void ResetGameplayState()
    {
        Time.timeScale = 0.0f;

        // Reset player position
        player.BroadcastMessage("RestartGame");
        jetFriend.BroadcastMessage("Reset");

        // Reset Camera position
        gameplayCamera.BroadcastMessage("Reset");

        // Reset score, Kilometer count
        GameManager.Instance.HomeFromGameplay();
    }

    private void RestartGame()
    {
        ResetGameplayState();
        // Restart counter, reset charachter location and co. 
        MasterAudio.FireCustomEvent("OnResumeGame");
        // Reaches this component's OnStartGame, so a restart can also trigger the interstitial
        // check.
        BroadcastMessage("OnStartGame");
    }

    private void ShowHomeScreen()
    {
        // Written directly, so _lastScreen keeps its previous value.
        _currentScreen = GuiScreen.Home;
        ResetGameplayState();
        MasterAudio.FireCustomEvent("OnMainScreenMusic");
        // Re-runs the startup broadcast, which also initializes social sign-in again here.
        BroadcastMessage("OnApplicationStartUp");
    }

    public void ShowTricksText(TrickData trickData)
    {
        // These helpers forward to the canvas in TricksTextCanvas, which must be assigned before
        // they are called.
        TricksTextCanvas.ShowTextOfManeuvers(trickData);
    }

    public void HideTricksText()
    {
        TricksTextCanvas.HideTricksText();
    }

    public void CancelTricksText()
    {
        TricksTextCanvas.CancelTricksText();
    }

    #endregion

    public void UpdateGetCoinsText()
    {
        BroadcastMessage("UpdateCoins");
    }

    void OnPaymentScreenShow()
    {
        // A fade covers the payment screen when it opens over pause or game over. The last screen
        // is saved because the payment flow can change it before OnPaymentScreenHide restores it.
        if (_lastScreen == GuiScreen.Pause || _lastScreen == GuiScreen.GameOver)
        {
            BroadcastMessage("ShowPaymentFade");
        }
        else
            BroadcastMessage("HidePaymentFade");

        previousPayment = _lastScreen;
    }

    void OnPaymentScreenHide()
    {
        _lastScreen = previousPayment;
    }

    /// <summary>
    /// Returns whole days since the stored last-play time, which only SaveLastPlayedDate moves to
    /// now. On first launch the default is now, giving 0 days, and it is stored.
    /// </summary>
    int GetAbsentDays()
    {
        DateTime lastDate = DateTime.Now;

        string lastDatePlayerStrDefault = DateTime.Now.ToBinary().ToString();
        // The preference holds a DateTime.ToBinary value as text; Convert.ToInt64 throws if it is
        // not numeric.
        long lastDatePlayerLng = Convert.ToInt64(PlayerPrefs.GetString("lastDatePlayerStr", lastDatePlayerStrDefault));
        // The stored value is kept, so launches within a day still measure from the last counted
        // day.
        PlayerPrefs.SetString("lastDatePlayerStr", lastDatePlayerLng.ToString());
        DateTime datePlayerLastPlay = DateTime.FromBinary(lastDatePlayerLng);

        TimeSpan activeTime = lastDate.Subtract(datePlayerLastPlay);


        // TimeSpan.Days counts whole 24-hour spans, not calendar dates. Playing at 23:00 and again
        // at 08:00 the next day gives 0.
        return activeTime.Days;
    }

    /// <summary>
    /// Example: a streak of 5 and one day away gives 6, which earns 100 coins and a second-chance
    /// consumable. The next day gives (6+1)%7 = 0 with no reward. Two or more days away resets the
    /// streak to 0. Zero days changes nothing.
    /// </summary>
    void onCheckPlayerActiveDays()
    { 
        int playerActiveTime = GetAbsentDays();
        // True when at least one whole day has passed since the saved date, not when the player is
        // active today.
        bool activeDay = playerActiveTime > 0;

        int activeDaysInARow = PlayerPrefs.GetInt("ActiveDaysInARow", 0);
           
        if (playerActiveTime > 1)
        {
            activeDaysInARow = 0;
            PlayerPrefs.SetInt("ActiveDaysInARow", 0);
            SaveLastPlayedDate();

        }
        else if (activeDay)
        {
            activeDaysInARow = (activeDaysInARow + 1) % 7;
            PlayerPrefs.SetInt("ActiveDaysInARow", activeDaysInARow);
            SaveLastPlayedDate();

        }
           
        // A streak of 1 earns nothing, and a reset streak of 0 earns nothing either. Showing the
        // calendar returns early, and startup then follows from OnCalendarScreenHide.
        if (activeDay && _currentScreen == GuiScreen.Home && activeDaysInARow > 1)
        {
            Assets.Storage.Models.Player plyr = Assets.Storage.GameStorageManager.Instance.Player;
            plyr.Coins += 100;
            Assets.Storage.GameStorageManager.Instance.Player = plyr;

            if (activeDaysInARow == 6)
            {
                GameStore.GameStoreManager.AddConsumable(GameStore.GameStoreManager.StoreItemType.SecondChanceConsumable);
            }

            BroadcastMessage("OnGetCoinsHide");
            BroadcastMessage("OnHomeScreenHide");
            BroadcastMessage("OnCalendarSetDays", activeDaysInARow);
            BroadcastMessage("OnCalendarScreenShow");
            return;
        }
        BroadcastMessage("OnApplicationStartUp");
    }


    void SaveLastPlayedDate()
    {
        // Called only when a day is counted or the streak resets, so the baseline date moves only
        // then.
        PlayerPrefs.SetString("lastDatePlayerStr", DateTime.Now.ToBinary().ToString());
    }

}
