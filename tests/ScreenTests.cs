using System.Collections.Generic;
using System.Linq;
using Assets.Storage;
using GooglePlayGames;
using Host;
using UnityEngine;
using Xunit;

// The menu screens from Home (jobs 3 to 6), driven with the host's commands: the buttons' messages, the back key, the
// camera's animation events and touches on the uGUI controls.
public class ScreenTests
{
	static void Do(params string[] lines)
	{
		foreach (string line in lines) Commands.Run(line, null);
	}

	static T Screen<T>() where T : Object { return Object.FindObjectOfType<T>(); }

	static void Boot(bool refuseSignIn = false)
	{
		TestGame.Boot(() => { SocialManager.Authenticated = false; PlayGamesPlatform.RefuseSignIn = refuseSignIn; TestGame.TutorialPlayed(); });
	}

	[Fact]
	public void HomeOpensEachScreenAndTheBackKeyStepsBack()
	{
		Boot();
		HomeCanvasController home = Screen<HomeCanvasController>();
		var screens = new (string button, string screen, CanvasController canvas)[] {
			("OnSettingsButtonClicked", "Settings", Screen<SettingsCanvasController>()),
			("OnMissionsButtonClicked", "Missions", Screen<MissionCanvasController>()),
			("OnHomeScreenStoreButtonClicked", "Store", Screen<StoreCanvasController>()),
			("OnGetCoinsButtonClicked", "CoinsPack", Screen<CoinsPacksCanvasController>()),
		};
		foreach (var (button, screen, canvas) in screens)
		{
			Do("send GUIManager " + button, "event MainCamera CameraDownAnimationEnded", "wait 0.5");
			Assert.Equal(screen, TestGame.CurrentScreen());
			Assert.True(canvas.IsVisible && !home.IsVisible, screen);
			Do("key Escape", "event MainCamera CameraUpAnimationEnded", "wait 0.5");
			Assert.Equal("Home", TestGame.CurrentScreen());
			Assert.True(home.IsVisible && !canvas.IsVisible, screen);
		}

		// Credits open from Settings; back returns to Settings, then Home.
		Do("send GUIManager OnSettingsButtonClicked", "event MainCamera CameraDownAnimationEnded", "send GUIManager OnSettingsScreenCreditsClicked", "wait 0.5");
		Assert.True(Screen<CreditsCanvasController>().IsVisible && !Screen<SettingsCanvasController>().IsVisible);
		Do("key Escape", "wait 0.5");
		Assert.Equal("Settings", TestGame.CurrentScreen());
		Assert.True(Screen<SettingsCanvasController>().IsVisible && !Screen<CreditsCanvasController>().IsVisible);
		Do("key Escape", "event MainCamera CameraUpAnimationEnded", "wait 0.5");
		Assert.Equal("Home", TestGame.CurrentScreen());

		// Credits and back at once: Credits fades out again and takes no touches.
		Do("send GUIManager OnSettingsButtonClicked", "event MainCamera CameraDownAnimationEnded", "send GUIManager OnSettingsScreenCreditsClicked", "key Escape", "wait 1");
		CanvasGroup credits = Screen<CreditsCanvasController>().GetComponent<CanvasGroup>();
		Assert.True(credits.alpha == 0 && !credits.interactable);
		Do("key Escape", "event MainCamera CameraUpAnimationEnded", "wait 0.5");
		Assert.Empty(EngineHost.AndroidCalls);
		Assert.Equal(0, EngineHost.ErrorCount);

		// A camera movement started by the callback of the last one runs its own callback when it ends.
		GameObject camera = GUIManager.Instance.gameplayCamera;
		int moved = 0;
		camera.SendMessage("OnGamePlayCameraDown", (System.Action)(() => camera.SendMessage("OnGamePlayCameraUp", (System.Action)(() => camera.SendMessage("OnGamePlayCameraDown", (System.Action)(() => moved++))))));
		Do("event MainCamera CameraDownAnimationEnded", "event MainCamera CameraUpAnimationEnded", "event MainCamera CameraDownAnimationEnded");
		Assert.Equal(1, moved);
	}

	[Fact]
	public void SettingsSaveSoundAndVibrationOpenThePolicyAndReplayTheTutorial()
	{
		Boot();
		Do("send GUIManager OnSettingsButtonClicked", "event MainCamera CameraDownAnimationEnded", "wait 0.5");
		Assert.True(Screen<SettingsCanvasController>().soundButton.isOn);
		Do("click SoundToggle", "click VibrationToggle", "send GUIManager OnPrivacyPolicyClicked");
		Assert.False(GameStorageManager.Instance.Settings.SoundEnabled);
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(GameStorageManager.Instance.Settings.VibrationEnabled);
		Assert.Equal("https://gamestudio.example/privacypolicy.html", EngineHost.OpenedUrls.Single());

		// The tutorial replays once the camera is up; running into an island then vibrates.
		Do("send GUIManager OnTutorialButtonClicked", "event MainCamera CameraUpAnimationEnded", "wait 1");
		Assert.Equal("Game", TestGame.CurrentScreen());
		Assert.True(GameManager.IsOnTutorial && TutorialManager.Instance.isTutorialRunning);
		Object.Instantiate(Resources.Load<GameObject>("Prefabs/Gameplay/GameElements/Obstacles/Isles/Island_Tall_Default"), GameManager.Instance.player.transform.position + new Vector3(2, 0, 0), Quaternion.identity);
		Do("wait 1");
		Assert.Equal(1, EngineHost.VibrateCount);
	}

	[Fact]
	public void HomeFromTheTutorialRunKeepsOneTutorialManager()
	{
		TestGame.Boot();
		Do("send GUIManager OnPlayButtonClicked", "wait 1", "send GUIManager OnPauseClicked", "send GUIManager OnPauseScreenHomeButtonClicked", "wait 1");
		Assert.Equal("Home", TestGame.CurrentScreen());
		Assert.Single(GameManager.Instance.GetComponents<TutorialManager>());
	}

	[Fact]
	public void MessageBoxButtonsRunTheirCallbacksAndHoldTheBackKey()
	{
		// Refused at start-up: the retry box; while it shows, the back key does not leave Home.
		Boot(refuseSignIn: true);
		NotificationsCanvasController box = Screen<NotificationsCanvasController>();
		Assert.True(NotificationsCanvasController.IsShown && box.IsVisible);
		Assert.Equal("Try again", box.messageBox.GetComponent<MessageBoxController>().button1.GetComponentInChildren<UnityEngine.UI.Text>().text);
		Do("key Escape");
		Assert.Empty(EngineHost.AndroidCalls);
		PlayGamesPlatform.RefuseSignIn = false;
		Do("click Button1", "wait 0.5");
		Assert.True(SocialManager.Authenticated);
		Assert.False(NotificationsCanvasController.IsShown || box.IsVisible);

		// A one-button box runs its callback from OK; then the back key leaves Home again.
		int ok = 0;
		GUIManager.Instance.SendMessage("OnRequiredMessageBox", new MessageBoxData { message = "Hello", callback = () => ok++ });
		Assert.False(box.messageBox.GetComponent<MessageBoxController>().button1.activeSelf);
		Do("wait 0.5", "click OkButton", "wait 0.5", "key Escape");
		Assert.Equal(1, ok);
		Assert.Contains(EngineHost.AndroidCalls, call => call.Contains("moveTaskToBack"));
	}

	[Fact]
	public void LegacyMessageBoxesQueueAndTheirButtonIsPressedThroughTheGuiLayer()
	{
		Boot();
		NotificationsManager notifications = NotificationsManager.Instance;
		TestGame.Wait(0.1f);
		List<string> clicked = new List<string>();
		notifications.MessageBox("First", () => clicked.Add("First"));
		notifications.MessageBox("Second", () => clicked.Add("Second"));
		Assert.True(NotificationsManager.IsShown);
		Assert.Equal(0f, Time.timeScale);

		Do("tap", "wait 1");
		Assert.Equal("Second", notifications.GetComponentInChildren<TextMesh>().text);
		Assert.Equal(new[] { "First" }, clicked);
		Assert.Equal("Second", notifications.GetComponentInChildren<TextMesh>().text);
		Do("tap", "wait 1");
		Assert.Equal(new[] { "First", "Second" }, clicked);
		Assert.False(NotificationsManager.IsShown);
		Assert.Equal(1f, Time.timeScale);

		// The back key twice while a box scales out: its callback runs once and the next queued box shows.
		notifications.MessageBox("Third", () => clicked.Add("Third"));
		notifications.MessageBox("Fourth", () => clicked.Add("Fourth"));
		Do("key Escape", "key Escape", "wait 1");
		Assert.Equal(new[] { "First", "Second", "Third" }, clicked);
		Assert.Equal("Fourth", notifications.GetComponentInChildren<TextMesh>().text);
	}

	[Fact]
	public void GooglePlaySignsInAtStartUpAndOutAndInFromHome()
	{
		Boot();
		Assert.True(SocialManager.Authenticated);
		Do("send GUIManager OnHomeRankingButtonClicked", "send GUIManager OnHomeAchievementsButtonClicked", "wait 0.5");
		Assert.Equal(new[] { "Leaderboard", "Achievements" }, PlayGamesPlatform.ShownUIs);

		Do("click GoogleSignOut");
		Assert.False(SocialManager.Authenticated);
		Assert.True(Screen<HomeCanvasController>().googleSignInButton.activeSelf);

		// Ranking while signed out asks to sign in; "Sign In" does so a second later, and the ranking then opens.
		Do("send GUIManager OnHomeRankingButtonClicked", "wait 0.5", "click Button1", "wait 1.5", "send GUIManager OnHomeRankingButtonClicked");
		Assert.True(SocialManager.Authenticated);
		Assert.True(Screen<HomeCanvasController>().googleSignOutButton.activeSelf);
		Assert.Equal("Leaderboard", PlayGamesPlatform.ShownUIs.Last());
		Assert.Equal(3, PlayGamesPlatform.ShownUIs.Count);

		// Start-up sign-in refused: "Try again" signs in, and only then runs the callback.
		int signedIn = 0;
		SocialManager.Authenticated = false;
		PlayGamesPlatform.RefuseSignIn = true;
		SocialManager.Initialize(GUIManager.Instance, () => signedIn++);
		PlayGamesPlatform.RefuseSignIn = false;
		Do("wait 0.5", "click Button1");
		Assert.True(SocialManager.Authenticated);
		Assert.Equal(1, signedIn);
	}
}
