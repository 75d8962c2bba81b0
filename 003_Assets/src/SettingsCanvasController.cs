/*
 * Settings screen that loads the vibration and sound toggles from stored settings when shown,
 * writes toggle changes back, and hides for the home, credits and tutorial actions. The tutorial
 * action turns tutorial mode on, hides the screen and asks the gameplay camera to move up, with a
 * callback that sends OnPlayButtonClicked to the GUI manager.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Storage;

public class SettingsCanvasController : CanvasController {

	const string privacyURL = "https://gamestudio.example/privacypolicy.html";

	public Text facebookText;

	public Toggle vibrationButton;
	public Toggle soundButton;
	
	void OnSettingsScreenShow()
	{
		// The toggles are synced before showing, so the screen opens with the stored values.
		UpdateButtons();
		ShowScreen();
	}

	void OnSettingsScreenHide()
	{
		HideScreen();
	}

	private void UpdateButtons()
	{
		vibrationButton.isOn = GameStorageManager.Instance.Settings.VibrationEnabled;
		soundButton.isOn = GameStorageManager.Instance.Settings.SoundEnabled;

	}

	public void OnPrivacyPolicyClicked()
	{
		Application.OpenURL(privacyURL);
	}

	public void OnSoundClicked()
	{
		GameManager.Instance.SetSound(soundButton.isOn);
	}

	void OnSettingsHomeButtonClicked()
	{
		HideScreen();
	}

	void OnSettingsScreenCreditsClicked()
	{
		HideScreen();
	}

	void OnTutorialButtonClicked()
	{
		GameManager.IsOnTutorial = true;
		HideScreen();

		GUIManager.Instance.gameplayCamera.SendMessage("OnGamePlayCameraUp", (System.Action) (() =>
		{
			guiManager.SendMessage("OnPlayButtonClicked");
		}));
	}

	public void OnVibrationClicked()
	{
		// Read the settings, change one field and assign the whole settings back, so the other
		// fields keep their stored values.
		var newSetting =  GameStorageManager.Instance.Settings;
		newSetting.VibrationEnabled = vibrationButton.isOn;
		GameStorageManager.Instance.Settings = newSetting;
	}
}
