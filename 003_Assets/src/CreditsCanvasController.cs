/*
 * Shows the credits screen on its show message, and hides it on the hide or back message.
 */
using UnityEngine;

public class CreditsCanvasController : CanvasController
{
    void OnShowCredits()
    {
        this.ShowScreen();
    }

    void OnHideCredits()
    {
        this.HideScreen();
    }

    void OnCreditsBackButtonClicked()
    {
        this.HideScreen();
    }
}
