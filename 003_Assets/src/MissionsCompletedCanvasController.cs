/*
 * Appears at game start, and shows or hides itself when it gets the matching messages.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionsCompletedCanvasController : CanvasController
{
    void OnStartGame()
    {
        this.ShowScreen();
    }

    void HideMissionsCompleted()
    {
        HideScreen();
    }

    void ShowMissionsCompletedCanvas()
    {
        ShowScreen();
    }
}
