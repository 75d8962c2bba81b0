/*
 * Turns a tracked event into a short bonus. The maneuver starts when the named event fires, counts
 * each repeat while it runs, and pays that count as points. SetupManeuver(eventName) must run
 * first so the event name and multiplier are set. A tumble cancels it; otherwise it ends 3 s after
 * the start if the event has not repeated, and at 10 s at most. Cancel and finish zero the
 * multiplier after the base hooks run.
 */
using UnityEngine;

public class EventManeuver : ScoringManeuver {
	
	protected int PointsMultiplierByEvent = 2;
	protected int currentPointsMultipler;	
	protected float maneuverStartTime;
	
	protected float MaxTime = 3f;
	protected float MaxManeuverTime = 10f;
	protected string _eventName = string.Empty;
	
	public virtual void SetupManeuver(string eventName) {
		base.SetupManeuver();
		_eventName = eventName;
		currentPointsMultipler = PointsMultiplierByEvent;
	}
		
	protected override bool IdentifyManeuverStart() {
		return EventTracker.Instance.IsEventActivated(_eventName, 0);
	}
	
	protected override bool IdentifyManeuverCancel() {
		// player has stumbled
		return playerController.isTumbling;
	}
	
	protected override bool IdentifyManeuverFinish() {
		bool hasExceededMaxTime = (Time.time - maneuverStartTime) > MaxTime;
		bool hasExceededMaxManeuverTime = (Time.time - maneuverStartTime) > MaxManeuverTime;
		// Once the event repeats, the maneuver runs on to MaxManeuverTime.
		bool hasReceivedNewEvents = currentPointsMultipler > PointsMultiplierByEvent;
		// The repeat flag above was read before this increment, so an event seen now extends the
		// maneuver only from the next check on.
		if (EventTracker.Instance.IsEventActivated(_eventName, 0)) {
			OnNewEvent();
		}
		return hasExceededMaxManeuverTime || (hasExceededMaxTime && !hasReceivedNewEvents);
	}
	
	protected override void OnManeuverStart() {
		maneuverStartTime = Time.time;
		currentPointsMultipler = PointsMultiplierByEvent;
		base.OnManeuverStart();
	}
	
	protected override void OnManeuverCancel() {
		base.OnManeuverCancel();
		
		currentPointsMultipler = 0;
	}
	
	protected override void OnManeuverFinish() {
		base.OnManeuverFinish();
		
		currentPointsMultipler = 0;
	}
	
	private void OnNewEvent() {
		currentPointsMultipler += 1;
	}
	
	/// <summary>
	/// Points equal the multiplier: 2 with no repeats, 4 after two repeats.
	/// </summary>
	protected override int CalculatePoints(bool playAudio = true) {
		return currentPointsMultipler;
	}
	
}
