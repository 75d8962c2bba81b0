using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Canvas that shows the checkpoint indicator during play and forwards pool events for checkpoints
/// to it.
/// </summary>
public class CheckpointIndicatorCanvasController : CanvasController
{
	//=====================================
	// Singleton
	//=====================================
	private static CheckpointIndicatorCanvasController _instance;
	public static CheckpointIndicatorCanvasController Instance
	{
		get
		{
			return _instance;
		}
	}

	//=====================================
	// Attributes
	//=====================================
	public CheckpointIndicatorController indicator;

	
	//=====================================
	// [Awake]
	//=====================================
	protected override void Awake()
	{
		base.Awake();
		// The instance is set after base setup, so Instance is null before this object's Awake has
		// run.
		_instance = this;
	}
	
	//======================================
	// (Receiving Message) (Observer)
	// [OnStartGame]
	//======================================
	void OnStartGame()
	{
		ShowScreen();
	}
	
	//======================================
	// (Receiving Message) (From HUD Screen Buttons)
	// [HideCheckpointCanvas]
	//======================================
	void HideCheckpointCanvas()
	{
		HideScreen();
	}
	
	//======================================
	// (Receiving Message) (Observer)
	// [CheckpointOnPool]
	//======================================
	void CheckpointOnPool( Transform checkpointTransform )
	{
		// Forward to the it's child
		indicator.SendMessage( "CheckpointOnPool", checkpointTransform );
	}
	
	//======================================
	// (Receiving Message) (Observer)
	// [CheckpointOnUnpool]
	//======================================
	void CheckpointOnUnpool( Transform checkpointTransform )
	{
		// Forward to the it's child
		indicator.SendMessage( "CheckpointOnUnpool", checkpointTransform );
	}
}
