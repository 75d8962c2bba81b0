/*
 * Keeps the run's score, coins, distance and touchdown counts, and turns their changes into
 * mission events. Update compares score and coins with last frame's values and queues the gains,
 * and SyncEvents sends that queue to the EventTracker once a second. ReceiveEvent follows power-up
 * and stumble events, so coins collected under a power-up or without stumbling are counted as
 * well. Other classes reach it through Instance, which Awake sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreManager : MonoBehaviour, IEventObserver {
	
	private int _oldTotalCoinsCollected = 0;
	private int _oldTotalScore = 0;
	
	private int _totalCoinsCollected = 0;
	private int _totalScore = 0;	
	
	private float _playerPositionReference = 0;
	private Transform _playerTransform;
	
	private bool _doubleCoinActive = false;
	private int totalCoinsWithoutStumbling = 0;
	private bool _magnetCoinActive = false;
	
	private bool _timeFreezeActive = false;
	
	private Dictionary<string,int> eventsToBeSynced = new Dictionary<string, int>();
	
	private ScoreManager() {
		_instance = this;
	}
	
	private static ScoreManager _instance = null;
	public static ScoreManager Instance {
		get { return _instance; }
	}
	
	public int totalDistanceTravelled { get; set; }
	public int totalCoinsCollected {
		get {
			return _totalCoinsCollected;
		}
		set {
			// Zero and negative values are ignored, which is why ResetScore also clears the
			// backing fields directly.
			if (value > 0) {
				_totalCoinsCollected = value;
			}
		}
	}
	public int totalScore {
		get {
			return _totalScore;
		}
		set {
			// Same rule as totalCoinsCollected: only positive values are stored.
			if (value > 0) {
				_totalScore = value;
			}
		}
	}
	public int totalBonusScore { get; set; }
	
	public int totalBadTouchdowns { get; set; }
	public int totalGoodTouchdowns { get; set; }
	public int totalGreatTouchdowns { get; set; }
	public int totalAwesomeTouchdowns { get; set; }
	public int totalLegendaryTouchdowns { get; set; }

	void Awake () {
		_instance = this;
	}
		
	void Start () {
		GameObject player = GameObject.FindGameObjectWithTag(Tags.Player_Controller);
		if (player) {
			_playerTransform = player.transform;
		}
		
		// Distance is measured from the player's x when the game starts.
		_playerPositionReference = _playerTransform.position.x;
		
		EventTracker.Instance.AddObserver(this);
		
		// Queued events are first sent 1 s after start and then every second.
		InvokeRepeating("SyncEvents", 1, 1);
	}
	
	void Update () {
		// Only gains are reported; a drop in score is absorbed when the old value is updated
		// below.
		int gainedScore = _totalScore - _oldTotalScore;
		
		if (!GameManager.IsOnTutorial && gainedScore > 0) {
			AddEvent("PointsScored", gainedScore);
			
			if (_timeFreezeActive) {
				AddEvent("PointsScoredWhileTimeFreezeIsActive", gainedScore);
			}
		}
		
		_oldTotalScore = _totalScore;
		
		int gainedCoins = _totalCoinsCollected - _oldTotalCoinsCollected;
		// Coins are not reported while a tutorial runs, whereas score uses GameManager's tutorial
		// flag instead.
		if (!(TutorialManager.Instance && TutorialManager.Instance.isTutorialRunning) && gainedCoins > 0) {
			AddEvent("CoinsCollected", gainedCoins);
			
			if (_doubleCoinActive) {
				AddEvent("CoinsCollectedWhileDoubleCoinsIsActive", gainedCoins);		
			}
			if (_magnetCoinActive) {
				AddEvent("CoinsCollectedWhileMagnetIsActive", gainedCoins);		
			}
			
			totalCoinsWithoutStumbling = totalCoinsWithoutStumbling + gainedCoins;
			// The running total replaces any queued value instead of adding to it, so the event
			// carries the full count since the last stumble or level change.
			AddEvent("CoinsCollectedWithoutStumbling", totalCoinsWithoutStumbling, MissionType.SingleEvent);
		}
		
		_oldTotalCoinsCollected = _totalCoinsCollected;
	}
	
	// called when new level is achieved
	public void OnMissionLevelUpdate () {
		totalCoinsWithoutStumbling = 0;
	}
	
	void FixedUpdate () {
		if (LevelEditorGlobals.IsInEditMode) {
			return;
		}
		if (_playerTransform.position.x > _playerPositionReference) {			
			// Takes the floor of the distance ahead of the start: going from x 10 to x 25.7 gives
			// 15. Positions behind the start leave the value unchanged.
			totalDistanceTravelled = (int)Mathf.Floor(_playerTransform.position.x - _playerPositionReference);
		}
	}
	
	public void ResetScore() {
		totalScore = 0;
		totalBonusScore = 0;
		totalCoinsCollected = 0;
		_totalScore = 0;
		_totalCoinsCollected = 0;
		_oldTotalScore = 0;
		_oldTotalCoinsCollected = 0;
		HUDCanvasController.IsUsing2xScore = false;
		
		eventsToBeSynced.Clear();
	}
	
	public void ReceiveEvent (string eventName, float eventValue) {
		if (eventName == "DoubleCoinActive") {
			_doubleCoinActive = true;
		} else if (eventName == "DoubleCoinDeactivated") {
			_doubleCoinActive = false;
		} else if (eventName == Constants.Events.StumblingMovement) {
			// A stumble drops both the queued value and the tracker's value to 0 at once, instead
			// of waiting for the next sync.
			totalCoinsWithoutStumbling = 0;
			eventsToBeSynced.Remove("CoinsCollectedWithoutStumbling");
			EventTracker.Instance.SetEvent("CoinsCollectedWithoutStumbling", totalCoinsWithoutStumbling);
		} else if (eventName == "MagnetActive") {
			_magnetCoinActive = true;
		} else if (eventName == Constants.Events.MagnetDeactivated) {
			_magnetCoinActive = false;
		} else if (eventName == Constants.Events.TimeFreezeActive) {
			_timeFreezeActive = true;
		} else if (eventName == Constants.Events.TimeFreezeDeactivated) {
			_timeFreezeActive = false;
		}
	}
	
	private void AddEvent(string eventName, int diffCoins, MissionType missionType = MissionType.Cumulative) {
		// Cumulative events add up until the next sync, so gains of 3 and 2 in the same second go
		// out as 5. Single-event types keep only the latest value.
		if ((missionType != MissionType.SingleEvent && missionType != MissionType.VariableSingleEvent) && eventsToBeSynced.ContainsKey(eventName)) {
			eventsToBeSynced[eventName] += diffCoins;
		} else {
			eventsToBeSynced[eventName] = diffCoins;
		}
	}
	
	public void SyncEvents() {
		// The queue is copied and cleared before sending, so the next round starts empty.
		Dictionary<string, int> events = new Dictionary<string, int>(eventsToBeSynced);
		eventsToBeSynced.Clear();
		
		foreach (string eventName in events.Keys) {
			EventTracker.Instance.SetEvent(eventName, events[eventName]);
		}
	}
}
