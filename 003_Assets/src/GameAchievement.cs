/*
 * Tracks one achievement's progress: the value is loaded from PlayerPrefs, updated by matching
 * events, and reported to SocialManager when it reaches the target.
 */
using System;
using UnityEngine;

public class GameAchievement : IEventObserver
{
	private AchievementDescription _achievementDescription;
	private float _achievementValue;
	private bool _isFinished;

	public GameAchievement(AchievementDescription description)
	{
		_achievementDescription = description;

		// Checking right after loading marks achievements already met in saved data as finished
		// and reports them at once.
		_achievementValue = PlayerPrefs.GetFloat(_achievementDescription.prefsKey, 0);

		CheckCompletion();
	}

	public bool IsFinished
	{
		get { return _isFinished; }
	}

	public void ReceiveEvent(string eventName, float eventValue)
	{
		if(	!_isFinished &&
			!string.IsNullOrEmpty(eventName) &&
			eventName.Contains(_achievementDescription.achievementEvent))
		{
			if(_achievementDescription.type == AchievementType.Cumulative)
			{
				_achievementValue += eventValue;
			}
			else if(_achievementDescription.type == AchievementType.SingleEvent)
			{
				_achievementValue = eventValue;
			}

			if(_achievementDescription.isIncremental)
				SocialManager.OnIncrementalAchievementCompleted(_achievementDescription.googlePlayId, (int) _achievementValue);

			CheckCompletion();
		}
	}

	public bool CheckCompletion()
	{
		if(_isFinished)
			return _isFinished;

		if(_achievementValue >= _achievementDescription.targetValue)
		{
			_isFinished = true;
			// Once _isFinished is set, CheckCompletion returns early, so completion is reported
			// only once per instance.
			if(_achievementDescription.isIncremental)
				SocialManager.OnIncrementalAchievementCompleted(_achievementDescription.googlePlayId, (int) _achievementValue);

			SocialManager.OnAchievementCompleted(_achievementDescription);
		}

		return _isFinished;
	}
}
