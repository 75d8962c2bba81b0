/// <summary>
/// Receives the events EventTracker sends to its observers.
/// </summary>
public interface IEventObserver
{
	void ReceiveEvent(string eventName, float eventValue);
}
