/*
 * Runs the scripted tutorial as a chain of steps driven by the player's x position. StartTutorial
 * resets to the first step and shows its text after 3 s, and Update advances the step as each x
 * mark is passed. NextState then shows the next text 2 s later or, at the end, saves that the
 * tutorial was played and resets score, missions, clock and level generation for the real run. The
 * UI reacts through broadcast messages.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {

	private static TutorialManager _instance = null;
    public static TutorialManager Instance { get { return _instance; } }
	
	public TutorialStateEnum TutorialState;

	public GameObject player;	
	
	public bool isTutorialRunning = false;
	
	void Awake () {	
		_instance = this;
		
		TutorialState = TutorialStateEnum.Tap;
	}
	
	public void StartTutorial() {
		enabled = true;
		// A replay (from the settings) starts from the first step, on the instance that runs it.
		_instance = this;
		TutorialState = TutorialStateEnum.Tap;
		
		isTutorialRunning = true;
		GameManager.Instance.InitialCountdown = false;
		
		Invoke("CallInstruction", 3f);
	}
	
	public void Update() {		
		if (!isTutorialRunning) {
			return;
		}
		
		// If the game leaves tutorial mode the tutorial stops, but the position checks below still
		// run in this frame.
		if (!GameManager.IsOnTutorial) {
			isTutorialRunning = false;
			BroadcastMessage("HideTutorial");
		}
	
		// The marks 50, 106, 173, 196 and 247 end the Tap, DoubleJump, Dive, Time and GetTime
		// steps. The checks run in order, so a player already past several marks advances several
		// steps in one frame.
		if ((player.transform.position.x > 50) && (TutorialState == TutorialStateEnum.Tap)) {
			BroadcastMessage("HideTutorial");
			NextState();
		} 
		if (player.transform.position.x > 106 && TutorialState == TutorialStateEnum.DoubleJump ) {
			BroadcastMessage("HideTutorial");
			NextState();
		}
		if (player.transform.position.x > 173 && TutorialState == TutorialStateEnum.Dive  ) {
			BroadcastMessage("HideTutorial");
			NextState();
		}
		if (player.transform.position.x > 196  && TutorialState == TutorialStateEnum.Time) {
			BroadcastMessage("HideTutorial");
			NextState();
		}
		if (player.transform.position.x > 247  && TutorialState == TutorialStateEnum.GetTime) {
			BroadcastMessage("HideTutorial");
			NextState();
		}
	}
	
	public void CallInstruction() {
		// The Time step is where the clock first starts running and appears on screen.
		if (TutorialState == TutorialStateEnum.Time) {
			GameManager.Instance.RunClock = true;
			BroadcastMessage("ShowClockForTutorial");
		}
		
		GameManager.Instance.InitialCountdown = false;
		TutorialIndicatorData data = TutorialStateToString(TutorialState);
		BroadcastMessage("ShowTutorialText", data);
	}
	
	private TutorialIndicatorData TutorialStateToString(TutorialStateEnum state) {
		if (state == TutorialStateEnum.Tap) {
			return new TutorialIndicatorData() {
				richText = "<color=#DD4411>Tap</color> to jump, <color=#DD4411>keep pressing</color> to jump higher.",
				tutorialPosition = TutorialPosition.Right
			};
		} else if (state == TutorialStateEnum.DoubleJump) {
			return new TutorialIndicatorData() {
				richText = "While you're jumping, <color=#DD4411>tap</color> to <color=#DD4411>double jump</color>.",
				tutorialPosition = TutorialPosition.Right
			};
		} else if (state == TutorialStateEnum.Dive) {
			return new TutorialIndicatorData() {
				richText = "If you <color=#DD4411>keep spinning</color> you can <color=#DD4411>dive</color> underwater!",
				tutorialPosition = TutorialPosition.Right
			};
		} else if (state == TutorialStateEnum.Time) {
			// This entry and the next leave tutorialPosition at its default.
			return new TutorialIndicatorData() {
				richText = "You have <color=#DD4411>15<sub>s</sub></color> to <color=#DD4411>reach</color> the next <color=#DD4411>checkpoint</color>."
			};
		} else if (state == TutorialStateEnum.GetTime) { 
			return new TutorialIndicatorData() {
				richText = "<color=#DD4411>Checkpoints</color> give you <color=#DD4411>15<sub>s</sub></color> more! Don't miss them!"
			};
		} else {
			return new TutorialIndicatorData() {
				richText = "Don't forget to <color=#DD4411>have</color> some <color=#DD4411>fun</color> and keep that <color=#DD4411>score high</color>!",
				tutorialPosition = TutorialPosition.Right
			};
		}
	}
	
	private void NextState() {
		// Steps follow the enum's declared order, and reaching End finishes the tutorial.
		TutorialState = TutorialState + 1;
		if(TutorialState != TutorialStateEnum.End) {
			Invoke("CallInstruction", 2f);
		} else {
			// The settings are read, changed and assigned back so that the storage manager
			// receives the change.
			Assets.Storage.Models.Settings settings = Assets.Storage.GameStorageManager.Instance.Settings;
			settings.HasPlayedTutorial = true;
			Assets.Storage.GameStorageManager.Instance.Settings = settings;
			
			LevelChunksManager.Instance.RemoveTutorialChunk();
			BroadcastMessage("StartGameAfterTutorial");		
		
			GameManager.IsOnTutorial = false;
			GameManager.Instance.InitialCountdown = false;
			isTutorialRunning = false;
			GameManager.Instance.RunClock = true;
			// Score and incomplete missions are reset so tutorial progress does not carry into the
			// run, which then starts with 20 s on the clock.
			ScoreManager.Instance.ResetScore();
			MissionManager.Instance.RestartIncompleteMissions(); // missions that occurs during tutorial
			GameManager.Instance.RemainingTime = 20f;
			Time.timeScale = 1.0f; // just incase muted time during tutorial
			
			LevelChunksManager.Instance.StartGeneratingRandomly();
			
			// Disabling the component stops Update; StartTutorial enables it again.
			enabled = false;
		}
	}
}
