/*
 * Awards a one-time checkpoint bonus when the player passes within half a unit horizontally:
 * score, a reset of remaining time, two audio events and an OnCheckpointTriggered broadcast to
 * this object and its children. Pool hooks re-arm or disarm it and pass its transform to the
 * indicator canvas.
 */
using UnityEngine;

public class CheckpointController : MonoBehaviour 
{
	public float			timeBonus;

	private bool 			_triggered = false;	
	private GameObject 		_player;
	
	private void Awake () 
	{
		if (LevelEditorGlobals.IsInEditMode) return; // no player in the level editor
		_player = GameManager.Instance.GetPlayer();	
		_triggered = false;
	}
	
	private void Update () 
	{
		if (!_triggered)
		{
			if(Mathf.Abs(_player.transform.position.x - transform.position.x) <= 0.5f)
			{			
				_triggered = true;
				
				if(!GameManager.IsOnTutorial)
				{
					EventTracker.Instance.SetEvent("RideThroughCheckpoint", 1);

					// Increasing score when ride through clock
					int scoreIncrease = Mathf.FloorToInt(GameManager.Instance.RemainingTime * 50.0f * MissionManager.Instance.GetReducedLevelMultiplier());
					ScoreManager.Instance.totalScore += scoreIncrease;              
				}				
				
				// Replaces the remaining time rather than adding to it.
				GameManager.Instance.RemainingTime = timeBonus;

				MasterAudio.FireCustomEvent("OnCommentatorIncentive");
				MasterAudio.FireCustomEvent("OnCheckpoint");
				
				BroadcastMessage("OnCheckpointTriggered");
			}
		}
	}
	
	private void OnPoolObject()
	{
		_triggered = true;

		CheckpointIndicatorCanvasController.Instance.SendMessage(GameMessages.CheckpointOnPool, transform);
	}
	
	private void OnUnpoolObject()
	{
		_triggered = false;

		CheckpointIndicatorCanvasController.Instance.SendMessage(GameMessages.CheckpointOnUnpool, transform);
	}
}
