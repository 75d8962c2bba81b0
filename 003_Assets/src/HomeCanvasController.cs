/*
 * Drives the home screen. It shows the stored high score and fires the main-screen audio events on
 * each show. It keeps the sign-in and sign-out buttons matched to the social login state, and on
 * the back key it sends the app to the background. UpdateGoogleSignInButtonVisibility is what
 * enables the buttons. It runs twice on timers after startup, on each OnHomeScreenShow, and as the
 * completion callback of sign-in and sign-out.
 */
using Assets.Scripts.Managers;
using Assets.Scripts.Storage.Models;
using UnityEngine;
using UnityEngine.UI;

public class HomeCanvasController : CanvasController
{
    public Text scoreLabel;
    public Text descriptionLabel;

    public GameObject googleSignInButton;
    public GameObject googleSignOutButton;

    private HighScore _lastHighScore;
    private Button _gSignInButtonComponent;
    private Button _gSignOutButtonComponent;

    protected override void Awake()
    {
        base.Awake();

        // Labels are filled here, so they are right even before the first show message.
        UpdateHighScoreLabels();

        _gSignInButtonComponent = googleSignInButton.GetComponent<Button>();
        _gSignOutButtonComponent = googleSignOutButton.GetComponent<Button>();

        // Both buttons stay disabled until the login state has been checked.
        _gSignInButtonComponent.interactable = false;
        _gSignOutButtonComponent.interactable = false;
    }

    protected override void Update()
    {
        base.Update();

        if (IsVisible && !NotificationsCanvasController.IsShown && Input.GetKeyDown(KeyCode.Escape))
        {
            this.QuitApplication();
        }
    }

    private void QuitApplication()
    {
        // Android-only call: moveTaskToBack(true) on the current activity sends the app to the
        // background instead of ending it.
        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject context = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        context.Call<bool>("moveTaskToBack", true);
    }

    public void OnStartGame()
    {
        HideScreen();
    }

    void OnApplicationStartUp()
    {
        ShowScreen();
        UpdateHighScoreLabels();
        // The check runs at 0.2 s and again at 2 s, so a login state that changes between the two
        // is still applied.
        Invoke("UpdateGoogleSignInButtonVisibility", 0.2f);
        Invoke("UpdateGoogleSignInButtonVisibility", 2f);
    }

    protected override void ShowScreen()
    {
        base.ShowScreen();

        MasterAudio.FireCustomEvent("OnMainScreen");
        MasterAudio.FireCustomEvent("OnMainScreenMusic");
        MasterAudio.FireCustomEvent("OnCommentatorSelveFen");
    }

    public void OnHomeScreenHide()
    {
        HideScreen();
    }

    public void OnHomeScreenShow()
    {
        ShowScreen();

        this.UpdateHighScoreLabels();
        this.UpdateGoogleSignInButtonVisibility();
    }

    private void UpdateGoogleSignInButtonVisibility()
    {
        if (SocialManager.Authenticated)
        {
            // Only the visible button is made interactable; the hidden one keeps its previous
            // state.
            _gSignOutButtonComponent.interactable = true;
            googleSignOutButton.SetActive(true);
            googleSignInButton.SetActive(false);
        }
        else
        {
            _gSignInButtonComponent.interactable = true;
            googleSignOutButton.SetActive(false);
            googleSignInButton.SetActive(true);
        }
    }

    private void UpdateHighScoreLabels()
    {
        _lastHighScore = Assets.Storage.GameStorageManager.Instance.HighScore;

        // With no stored record, both labels fade out at once (duration 0) instead of showing an
        // empty score.
        if (_lastHighScore != null)
        {
            descriptionLabel.CrossFadeAlpha(1f, 0f, true);
            scoreLabel.CrossFadeAlpha(1f, 0f, true);
            scoreLabel.text = _lastHighScore.Score.ToString();
        }
        else
        {
            descriptionLabel.CrossFadeAlpha(0f, 0f, true);
            scoreLabel.CrossFadeAlpha(0f, 0f, true);
        }
    }

    public void OnShopButtonClicked()
    {
        HideScreen();
    }

    public void GoogleGamesSignIn()
    {
        // Disabled during the request to block repeat presses; the visibility callback enables it
        // again.
        _gSignInButtonComponent.interactable = false;

        // The same callback is passed to sign-out, so either result leads to one refresh of both
        // buttons.
        SocialManager.SignIn(this.UpdateGoogleSignInButtonVisibility);
    }

    public void GoogleGamesSignOut()
    {
        _gSignOutButtonComponent.interactable = false;

        SocialManager.SignOut(this.UpdateGoogleSignInButtonVisibility);
    }

    public void OnRankingButtonClicked()
    {
        this.OnHomeScreenHide();
    }

    public void OnSettingsButtonClicked()
    {
        HideScreen();
    }
}
