/*
 * When its animation ends, hides the object, then starts the GUI's time-up sequence if isTimesUp
 * is set, otherwise game over.
 */
using UnityEngine;

public class HeartConsumableController : MonoBehaviour {
	public static bool isTimesUp = true;

	public void FinishedAnimation () {
		GetComponent<Animator>().StopPlayback();
		gameObject.SetActive(false);
		
		if (isTimesUp) {
			MasterAudio.FireCustomEvent("OnTimeUp");
			GUIManager.Instance.BroadcastMessage("StartTimesUp");
		}
		else {
			GUIManager.Instance.BroadcastMessage("StartGameOver");
		}
	}
}
