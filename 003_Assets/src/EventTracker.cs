using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Single shared tracker: the constructor is private, so all events and observers live in the
/// instance that Instance creates on first access.
/// </summary>
public class EventTracker  {

   
	 /// <summary>
	 /// Default window for IsEventActivated. An event activated on frame 100 still counts as active
	 /// through frame 103.
	 /// </summary>
	 private const int MIN_FRAMES_EVENTS_ACTIVATION = 3;

	// List of events
	private  Dictionary<string,float>  _eventDictionary ;

	// List of events
	private Dictionary< string, int > _eventActivationDictionary;
	
	// List of the event observers
	private List<IEventObserver> _eventObservers;

	/// <summary>
	///		Constructor of the event tracker
	/// </summary>
	private EventTracker() {
		_eventDictionary = new Dictionary<string, float>();
		 _eventActivationDictionary = new Dictionary<string, int>();
		_eventObservers = new List<IEventObserver>();
	}

	private static EventTracker _instance = null;

	public static EventTracker Instance {

		get { 
			if (_instance == null)
			{
				_instance = new EventTracker();
			}
			return _instance; 
		}
	}

	/// <summary>
	///		Adds an Event Observer Object, to receive events
	/// </summary>
	/// <param name="observer">Observer.</param>
	public void AddObserver(IEventObserver observer) {

		// Duplicates are ignored, so each observer gets one notification per SetEvent.
		if (!_eventObservers.Contains(observer)) {
			_eventObservers.Add(observer);
		}
	}

	/// <summary>
	///		Removes an Event Observer
	/// </summary>
	/// <param name="observer">Observer to be removed.</param>
	public void RemoveObserver(IEventObserver observer) {
		_eventObservers.Remove(observer);
	}


	public void ClearObservers() {
		_eventObservers.Clear();
	}

	/// <summary>
	///		Sets an event observed by the observer
	/// </summary>
	/// <param name="eventName">name of the event</param>
	/// <param name="eventValue">Event value</param>
	public void SetEvent(string eventName, float eventValue = 1) {

		// Values accumulate per name: SetEvent("X", 2) then SetEvent("X") stores 3, while
		// observers are sent only the added amount.
		if (_eventDictionary.ContainsKey(eventName)) {
			float eventSum = _eventDictionary[eventName];
			_eventDictionary[eventName] = eventValue + eventSum;
		} else {
			_eventDictionary[eventName] = eventValue;
		}

		// Send events notifications to all observers
		List<IEventObserver> observers = new List<IEventObserver>(_eventObservers);

		// Send event object for all observers
		for (int i = 0; i < observers.Count; i++) {
			// Iterates a copy, so observers that add or remove observers inside ReceiveEvent do
			// not disturb this loop.
			observers[i].ReceiveEvent(eventName, eventValue);
		}


	}

	/// <summary>
	///		Returns the value of the event then cleans it.
	/// </summary>
	/// <returns>The event value</returns>
	/// <param name="eventName">Event name.</param>
	public float ConsumeEvent(string eventName) {
		float eventSum = 0;
	
		if (eventName != null && _eventDictionary.ContainsKey(eventName)) {

			eventSum = _eventDictionary[eventName];
			// The key is kept with value 0, so VerifyEvent returns 0 afterwards. A null or unknown
			// name also returns 0.
			_eventDictionary[eventName] = 0;
		}

		return eventSum;
	}

	/// <summary>
	///		Verifies if an event happened
	/// </summary>
	/// <returns>The event value</returns>
	/// <param name="eventName">Event name.</param>
	public float VerifyEvent(string eventName) {
		float eventSum = 0;
		// eventName must not be null, since Dictionary throws on a null key.
		if (_eventDictionary.ContainsKey(eventName)) {
			
			eventSum = _eventDictionary[eventName];
		}
		
		return eventSum;
	}

	public void ActivateEvent( string eventName ) {
		// Activating again overwrites the frame and restarts the window.
		_eventActivationDictionary[ eventName ] = Time.frameCount;
	}

	public bool IsEventActivated( string eventName, int maxFrameDifference = MIN_FRAMES_EVENTS_ACTIVATION ) {
		if ( _eventActivationDictionary.ContainsKey( eventName ) ) {
			// The bound is inclusive.
			return ( Time.frameCount - _eventActivationDictionary[ eventName ] <= maxFrameDifference );
		}
		return false;
	}
}
