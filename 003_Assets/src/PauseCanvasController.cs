/*
 * Pause screen with the three missions, the level and a sound toggle. Opening it refreshes the
 * mission texts, sets the toggle from stored settings and asks the coins panel to show. Update
 * swaps the items for the completion panel once the top level is reached with all missions done.
 * Resume, restart and home only hide this screen here.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseCanvasController : CanvasController
{
    public MissionItemController missionItem1, missionItem2, missionItem3;
    public Text missionLevelText;


    public GameObject missionCompletePanel;

    public Toggle soundButton;

    void OnShowPauseScreen()
    {
        GameUtil.Log("PauseCanvasController", "OnShowPauseScreen");
        UpdateMissionsDescription();
        // The toggle copies the stored setting when the screen opens; changes go through
        // OnPauseScreenSoundButtonClicked.
        soundButton.isOn = Assets.Storage.GameStorageManager.Instance.Settings.SoundEnabled;
        missionCompletePanel.SetActive(false);
        missionItem1.gameObject.SetActive(true);
        missionItem2.gameObject.SetActive(true);
        missionItem3.gameObject.SetActive(true);
        ShowScreen();
        guiManager.BroadcastMessage("OnGetCoinsShow");
        missionLevelText.text = "" + MissionManager.Instance.Level;
    }

    private void UpdateMissionsDescription()
    {
        missionItem1.UpdateDescription();
        missionItem2.UpdateDescription();
        missionItem3.UpdateDescription();
    }
    /// <summary>
    /// Refreshes the descriptions as well, so an open pause screen matches the new level.
    /// </summary>
    public void OnMissionLevelUpdate()
    {
        missionLevelText.text = "" + MissionManager.Instance.Level;
        UpdateMissionsDescription();
    }
    void Update()
    {
        // Unlike the mission canvas, this has no null check, so all three items must be assigned.
        if (MissionManager.Instance.Level == MissionManager.Instance.MaxLevel && missionItem1.IsCompleted
            && missionItem2.IsCompleted && missionItem3.IsCompleted)
        {
            missionItem1.gameObject.SetActive(false);
            missionItem2.gameObject.SetActive(false);
            missionItem3.gameObject.SetActive(false);
            missionCompletePanel.SetActive(true);
        }
    }

    void OnPauseScreenSoundButtonClicked()
    {
        // Reads isOn after the toggle has changed and passes the new value on.
        GameManager.Instance.SetSound(soundButton.isOn);
    }

    void HidePauseCanvas()
    {
        HideScreen();
    }

    void ShowPauseCanvas()
    {
        ShowScreen();
    }

    void OnPauseScreenResumeButtonClicked()
    {
        HideScreen();
    }

    void OnPauseScreenRestartButtonClicked()
    {
        HideScreen();
    }

    void OnPauseScreenHomeButtonClicked()
    {
        HideScreen();
    }
}
