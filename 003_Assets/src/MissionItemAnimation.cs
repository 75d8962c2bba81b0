/*
 * Ignores the first animation-finished call and forwards every later one to the canvas controller.
 */
using UnityEngine;

public class MissionItemAnimation : MonoBehaviour
{
	public CompletedMissionCanvasController canvasController;
	
	private bool triggered;
	
	public void ItemFinishedAnimation()
	{
		if (!this.triggered) {
			this.triggered = true;
			return;
		}

		this.canvasController.FinishedAnimation();
	}
}
