/*
 * Shows trick names during play and passes show, hide and cancel requests to its ManeuverText.
 * Awake registers this canvas as GUIManager.Instance.TricksTextCanvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManeuverCanvasController : CanvasController
{
    public ManeuverText tricksText;


    protected override void Awake()
    {
        base.Awake();

        GUIManager.Instance.TricksTextCanvas = this;
    }

    public void OnStartGame()
    {
        // The text is set up again before the screen appears in each game.
        tricksText.SetUp();
        ShowScreen();
    }

    public void HideManeuverScreen()
    {
        tricksText.HideTricksText();
        this.HideScreen();
    }

    public void HideTricksText()
    {
        tricksText.HideTricksText();
    }

    public void CancelTricksText()
    {
        tricksText.CancelTricksText();
    }

    public void ShowTextOfManeuvers(TrickData maneuverData)
    {
        tricksText.ShowTricksText(maneuverData);
    }

}
