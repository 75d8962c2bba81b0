/*
 * Runs the in-game HUD. It shows or hides itself on game-flow messages, switches child elements
 * through AnimateElement broadcasts and refreshes its labels every frame. During the tutorial the
 * pause button and heart are hidden and score and coins are disabled; StartGameAfterTutorial
 * restores them. The public static IsUsing2xScore doubles the displayed multiplier.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Assets.Storage;
using GameStore;

public class HUDCanvasController : CanvasController
{
    public TextMeshProUGUI timerLabel, coinsLabel, pointsLabel;
    public Text multiplierLabel;
    public Button pauseButton;
    public Image heartImage;

    public static bool IsUsing2xScore = false;

    void OnStartGame()
    {
        // In the tutorial the HUD stays hidden at start, but the element broadcasts still run.
        if (!GameManager.IsOnTutorial)
        {
            ShowScreen();

        }
        BroadcastMessage("AnimateElement", "ButtonPauseNormal");
        BroadcastMessage("AnimateElement", "ClockPauseShowUp");
        BroadcastMessage("AnimateElement", "CoinsPauseEnabled");
        BroadcastMessage("AnimateElement", "ScorePauseEnabled");
        ShowHeartIfNeeded();
    }

    void ShowHeartIfNeeded()
    {
        // The heart appears only when at least one second-chance item is owned.
        var testValue = GameStorageManager.Instance.GetTotalItemCount(GameStoreManager.StoreItemType.SecondChanceConsumable);
        if (testValue > 0)
        {
            heartImage.gameObject.SetActive(true);
        }
        else
        {
            heartImage.gameObject.SetActive(false);
        }
    }

    void HideHudScreen()
    {
        HideScreen();
    }

    void ShowHudScreen()
    {
        ShowScreen();
    }

    void ShowClockForTutorial()
    {
        pauseButton.gameObject.SetActive(false);
        heartImage.gameObject.SetActive(false);

        BroadcastMessage("AnimateElement", "ClockPauseShowUp");
        BroadcastMessage("AnimateElement", "ScorePauseDisabled");
        BroadcastMessage("AnimateElement", "CoinsPauseDisabled");
        ShowScreen();
    }

    void StartGameAfterTutorial()
    {
        pauseButton.gameObject.SetActive(true);
        ShowHeartIfNeeded();
        BroadcastMessage("AnimateElement", "ButtonPauseNormal");
        BroadcastMessage("AnimateElement", "ScorePauseEnabled");
        BroadcastMessage("AnimateElement", "CoinsPauseEnabled");
        ShowScreen();
    }

    void OnPauseClicked()
    {
        HideScreen();
    }

    void OnResumeGame()
    {
        if (!GameManager.IsOnTutorial)
        {
            ShowScreen();
        }
        else if (TutorialManager.Instance.TutorialState >= TutorialStateEnum.Time)
        {
            ShowScreen();
            BroadcastMessage("AnimateElement", "ClockPauseShowUp");
        }
    }

    protected void Update()
    {
        if (GameManager.Instance.GameState == GameState.Play)
        {
            // Invariant culture always uses a dot with one decimal, e.g. 12.36 shows as 12.4.
            timerLabel.text = GameManager.Instance.RemainingTime.ToString("F1", CultureInfo.InvariantCulture);
            if (!GameManager.IsOnTutorial)
            {
                coinsLabel.text = ScoreManager.Instance.totalCoinsCollected.ToString();
                var currentLevel = MissionManager.Instance.Level;
                // Level 3 shows x3, or x6 while the doubled score is on.
                multiplierLabel.text = "x" + currentLevel * (IsUsing2xScore? 2 : 1);
            }
        }
        // Points show base plus bonus score and update in every game state; timer and coins update
        // only in play.
        pointsLabel.text = (ScoreManager.Instance.totalScore + ScoreManager.Instance.totalBonusScore).ToString();
    }

    void BackToEditor()
    {
        //adjust the screen resolution before changinglevel
        Screen.SetResolution((int)LevelEditorGlobals.EditorResolution.x, (int)LevelEditorGlobals.EditorResolution.y, Screen.fullScreen);
        // Loads the scene by name, so that scene must be in the build.
        Application.LoadLevel("Level Editor");
    }

    void HideContinueImage()
    {
        heartImage.gameObject.SetActive(false);
    }
}
