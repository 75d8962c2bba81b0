/*
 * Creates one GameAchievement per description at Start and forwards every EventTracker event to
 * those not yet finished, registering as an observer in Start and unregistering in OnDestroy.
 */
using UnityEngine;

public class AchievementsManager : MonoBehaviour, IEventObserver
{
	private GameAchievement[] achievements;

	void Start ()
	{
		EventTracker.Instance.AddObserver(this);

		AchievementDescription[] descriptions = Achievements.GetDescriptions();

		achievements = new GameAchievement[descriptions.Length];

		for(int i = 0; i < descriptions.Length; i++)
		{
			achievements[i] = new GameAchievement(descriptions[i]);
		}
	}

	void OnDestroy ()
	{
		EventTracker.Instance.RemoveObserver(this);
	}

	public void ReceiveEvent (string eventName, float eventValue)
	{
		for(int i = 0; i < achievements.Length; i++)
		{
			if(!achievements[i].IsFinished)
				achievements[i].ReceiveEvent(eventName, eventValue);
		}
	}
}
