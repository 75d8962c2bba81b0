/*
 * Shows this overlay and broadcasts to its children which indicator animation to play: countdown,
 * time up or game over. Hiding it also hides the tutorial children and clears the tutorial-running
 * flag on TutorialManager.
 */
using UnityEngine;

public class ImageIndicatorCanvasController : CanvasController
{
    public Animator _powerupAnimator;

    public void StartCountDown()
    {
        ShowScreen();
        BroadcastMessage("StartCountDownAnimation");
    }
    public void StartTimesUp()
    {
        ShowScreen();
        BroadcastMessage("StartTimesUpAnimation");
    }
    public void StartGameOver()
    {
        ShowScreen();
        BroadcastMessage("StartGameOverAnimation");
    }
    public void HideImageIndicator()
    {
        HideScreen();
        BroadcastMessage("HideTutorial");
        TutorialManager.Instance.isTutorialRunning = false;
    }
    public void HidePowerUpContainer()
    {
        _powerupAnimator.Play("HiddenPowerUpContainer");
    }
    public void ShowTutorialText(TutorialIndicatorData tutorialData)
    {
        ShowScreen();
    }
}
