/*
 * Shows the congratulations screen and uses Update as a small state machine. On the first visible
 * frame it asks the parent to start the confetti. After the animation-finished message, it stops
 * the confetti and sends the hide message upwards, which also reaches this object's
 * OnCongratulationsScreenHide.
 */
using UnityEngine;
using UnityEngine.UI;

public class CongratulationsCanvasController : CanvasController
{
    private const string DEBUG_TAG = "CongratulationsCanvasController => ";

    private bool animationCompleted;

    private bool isPlayingAnimation;

    protected override void ShowScreen()
    {
        // Flags reset only when the screen was hidden, so a repeated show during the animation
        // does not restart it.
        if (!this.IsVisible)
        {
            this.animationCompleted = false;
            this.isPlayingAnimation = false;
        }

        base.ShowScreen();
    }

    void Update()
    {
        if (this.IsVisible)
        {
            if (!this.animationCompleted)
            {
                if (!this.isPlayingAnimation)
                {
                    this.PlayAnimation();
                }
            }
            else
            {
                this.SendMessageUpwards("OnCongratulationsScreenHide");
            }
        }
    }

    public void OnCongratulationsScreenHide()
    {
        this.HideScreen();
    }

    public void OnCongratulationsScreenShow()
    {
        this.ShowScreen();
    }

    public void OnCalendarScreenShow()
    {
        this.HideScreen();
    }

    private void PlayAnimation()
    {
        this.transform.parent.SendMessage("OnPlayConfetti");

        this.isPlayingAnimation = true;
    }

    void OnCongratulationsAnimationFinished()
    {
        this.transform.parent.SendMessage("OnStopConfetti");

        this.animationCompleted = true;
    }
}
