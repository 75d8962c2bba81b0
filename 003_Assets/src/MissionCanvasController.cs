/*
 * Shows the three mission items and the mission level. Once the top level is reached with all
 * three missions done, the items are replaced by the completion panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionCanvasController : CanvasController
{
	public MissionItemController missionItem1, missionItem2, missionItem3;
	public Text missionLevelText;
	public GameObject missionCompletePanel;

	public void OnStartGame()
	{
		missionLevelText.text = "" + MissionManager.Instance.Level;
		HideScreen();
	}

	public void OnMissionScreenShow()
	{
		// Each show first restores the three items; after that, Update switches to the panel if
		// everything is complete.
		missionCompletePanel.SetActive(false);
		UpdateMissionsDescription();
		missionItem1.gameObject.SetActive(true);
		missionItem2.gameObject.SetActive(true);
		missionItem3.gameObject.SetActive(true);
		// BroadcastMessage reaches ShowScreen on this object and on any children that handle it.
		BroadcastMessage("ShowScreen");
        missionLevelText.text = "" + MissionManager.Instance.Level;
	}

	private void UpdateMissionsDescription()
	{
		missionItem1.UpdateDescription();
		missionItem2.UpdateDescription();
		missionItem3.UpdateDescription();
	}

	void Update()
    {
        // Checked every frame. Once the condition holds, the items stay hidden until the next show
        // restores them.
        if (missionItem1 != null && missionItem2 != null && missionItem3 != null
            && MissionManager.Instance.Level == MissionManager.Instance.MaxLevel && missionItem1.IsCompleted && missionItem2.IsCompleted && missionItem3.IsCompleted)
        {
            missionItem1.gameObject.SetActive(false);
            missionItem2.gameObject.SetActive(false);
            missionItem3.gameObject.SetActive(false);
            missionCompletePanel.SetActive(true);
        }
    }
	public void OnMissionLevelUpdate()
	{
		missionLevelText.text = "" + MissionManager.Instance.Level;
	}

	public void OnMissionScreenHide()
	{
		HideScreen();
	}
}
