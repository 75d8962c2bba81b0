using System.Collections;
using UnityEngine;

/// <summary>
/// Base for behaviours that keep running while Time.timeScale is 0: deltaTime is the real time
/// since the previous Update, read from Time.realtimeSinceStartup.
/// </summary>
public class TimeScaleIndependentUpdate : MonoBehaviour
{
	public float deltaTime { get; private set; }

	private float previousTimeSinceStartup = -1f;

	protected virtual void Awake()
	{
		previousTimeSinceStartup = Time.realtimeSinceStartup;
	}

	protected virtual void Update()
	{
		float now = Time.realtimeSinceStartup;
		// A subclass whose Awake hides this one starts its clock on the first Update.
		deltaTime = previousTimeSinceStartup < 0 ? 0 : now - previousTimeSinceStartup;
		previousTimeSinceStartup = now;
	}

	/// <summary>
	/// Waits the given seconds of real time, and at least one frame. It measures the time itself,
	/// so it does not depend on this behaviour's Update running.
	/// </summary>
	public IEnumerator TimeScaleIndependentWaitForSeconds(float seconds)
	{
		float end = Time.realtimeSinceStartup + seconds;
		do
		{
			yield return null;
		}
		while (Time.realtimeSinceStartup < end);
	}
}
