/*
 * Builds the game-over screen from the run's totals. It checks the stored best, toggles the record
 * badge, fills the labels and submits the score. It then shows this screen and asks the coins
 * panel to show.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms.Impl;

/// <summary>
/// Shows the results of the run and keeps the best score in the game storage, where Home reads it.
/// </summary>
public class GameOverCanvasController : CanvasController
{
    public Text scoreText, coinsText;
    public Text highscoreText;
    public Text multiplierText;

    public GameObject NewRecordObject;

    public void OnStartGame()
    {
        HideScreen();
    }

    public void HideGameOver()
    {
        HideScreen();
    }

    public void OnShowGameOver()
    {
        MasterAudio.FireCustomEvent("OnGameOver");

        int score = ScoreManager.Instance.totalScore;
        Assets.Scripts.Storage.Models.HighScore stored = Assets.Storage.GameStorageManager.Instance.HighScore;
        // With no stored record the best is 0, so any positive score is a new record; an equal
        // score is not.
        int highscore = stored != null ? stored.Score : 0;

        var isNewRecord = (score > highscore);
        if (isNewRecord)
        {
            highscore = score;
            Assets.Storage.GameStorageManager.Instance.HighScore = new Assets.Scripts.Storage.Models.HighScore { Score = highscore };

            NewRecordObject.SetActive(true);
        }
        else
        {
            NewRecordObject.SetActive(false);
        }

        coinsText.text = ScoreManager.Instance.totalCoinsCollected.ToString();
        scoreText.text = score.ToString();
        highscoreText.text = highscore.ToString();
        // The multiplier label shows the mission level number.
        multiplierText.text = MissionManager.Instance.Level.ToString();

        SocialManager.ShareScore(score);

        // Labels are filled before the screen is shown, so old values never appear.
        ShowScreen();
        guiManager.BroadcastMessage("OnGetCoinsShow");
    }
}
