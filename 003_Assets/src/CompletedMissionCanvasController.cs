/*
 * Steps through the missions completed during the current run, one mission card at a time.
 * OnStartGame takes a snapshot of the completed flags. ShowScreen passes that snapshot and the
 * current flags to compareCompleted. Unless the result is None, it keeps the result as a queue of
 * missions to show; otherwise it verifies the missions and goes to game over. NextButtonClicked
 * triggers the hide animation, and its end calls FinishedAnimation to show the next card.
 */
using UnityEngine;
using UnityEngine.UI;

public class CompletedMissionCanvasController : CanvasController
{
    public Animator MissionItemAnimator;

    public MissionItemController missionItemController;

    CompletedMissions completedMissions;

    /// <summary>
    /// Index chosen by NextButtonClicked and applied once the hide animation has finished.
    /// </summary>
    int nextMission;

    public void OnStartGame()
    {
        HideScreen();
        completedMissions = Missions.CurrentLevel.GetCompleted();
    }

    public void OnCompletedMissionScreenShow()
    {
        // BroadcastMessage reaches this object's overridden ShowScreen as well as any children
        // that handle it.
        BroadcastMessage("ShowScreen");
    }

    public void OnCompletedMissionScreenHide()
    {
        MissionManager.Instance.VerifyCompletedMissions();
        HideScreen();
    }

    protected override void ShowScreen()
    {
        var compare = Missions.CurrentLevel.GetCompleted();
        compare = CompletedMissionsExtensions.compareCompleted(completedMissions,compare);
        if(compare != CompletedMissions.None)
        {
            completedMissions = compare;
            base.ShowScreen();
            missionItemController.missionNumber = getNextMission();
            MissionItemAnimator.SetTrigger("Show");
        }
        else
        {
            MissionManager.Instance.VerifyCompletedMissions();
            this.guiManager.BroadcastMessage("OnShowGameOver");
        }
    }

    public void NextButtonClicked()
    {
        nextMission = getNextMission();
        // -1 means the queue is empty, so the screen closes and game over is shown.
        if (nextMission == -1)
        {
            OnCompletedMissionScreenHide();
            this.guiManager.BroadcastMessage("OnShowGameOver");
        }
        else
            MissionItemAnimator.SetTrigger("Hide");

    }

    public void FinishedAnimation()
    {
        missionItemController.missionNumber = nextMission;
        missionItemController.UpdateDescription();
        MissionItemAnimator.SetTrigger("Show");
    }

    int getNextMission()
    {
        // Takes the lowest set flag, clears it by subtraction and returns its zero-based index.
        // For example, Mission1|Mission3 gives 0, then 2, then -1. The subtracted 1, 2 and 4 must
        // equal the Mission1 to Mission3 values, or the flag will not clear.
        if ((completedMissions & CompletedMissions.Mission1) == CompletedMissions.Mission1)
        {
            completedMissions = completedMissions - 1;
            return 0;
        }
        else if ((completedMissions & CompletedMissions.Mission2) == CompletedMissions.Mission2)
        {
            completedMissions = completedMissions - 2;
            return 1;
        }
        else if ((completedMissions & CompletedMissions.Mission3) == CompletedMissions.Mission3)
        {
            completedMissions = completedMissions - 4;
            return 2;
        }
        else
            return -1;
    }
}
