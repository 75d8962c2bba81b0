/*
 * Tracks one mission's progress as an event observer. Events whose name matches
 * missionTrackerEvent update missionValue. Cumulative missions store that value in PlayerPrefs so
 * it carries across runs, while other types reset it to 0 on construction and Restart unless
 * already finished. CheckFinish marks the mission done when the value reaches the target or a
 * stored notification flag is set, raises MissionCompleted, and notifies at most once per flag.
 */
using UnityEngine;

public class RunnerMission : IEventObserver {

	private bool _isFinished;
	private MissionDescription _missionDescription;

	private string _missionPrefsKey = string.Empty;
	private string _missionNotificationPrefsKey = string.Empty;

	float missionValue;

	public RunnerMission(MissionDescription missionDescription)
	{
		_missionDescription = missionDescription;
		_missionPrefsKey = _missionDescription.GetPrefsKey();
		_missionNotificationPrefsKey = _missionPrefsKey + "_Notification";
		
		missionValue = PlayerPrefs.GetFloat(_missionPrefsKey, 0);
		// Checked with notifications off, so a finished mission loads without a notification,
		// though MissionCompleted is still raised.
		if (!CheckFinish(false) && missionDescription.missionType != MissionType.Cumulative)
		{
			missionValue = 0;
		}
	}

	public bool IsFinished
	{
		get{ return _isFinished;}
	}

	public int SkipPrice
	{
		get { return 2000; }

	}

	public void Restart()
	{
		missionValue = PlayerPrefs.GetFloat(_missionPrefsKey, 0);
		if (!CheckFinish(false) && _missionDescription.missionType != MissionType.Cumulative)
		{
			missionValue = 0;
		}
	}

	public string GetDescriptionText()
	{
		// The remaining amount is shown as the in-progress count: target 10 with value 4 passes 6.
		// The cast drops fractions, so 5.5 gives 5.
		float toFull = _missionDescription.missionTargetValue - missionValue;

		if (!_isFinished)
		{
			return _missionDescription.missionTrackerEvent.GetMissionIncompleteText(_missionDescription.missionTargetValue, (int)toFull, _missionDescription.missionType);
		}
		else
		{
			return _missionDescription.missionTrackerEvent.GetMissionText( _missionDescription.missionTargetValue, _missionDescription.missionType);
		}
	}

    public void ReceiveEvent(string eventName, float eventValue)
	{
		if (_isFinished)
			return;

		GameUtil.Log("RunnerMission.cs", "ReceiveEvent["+eventName+"] = "+eventValue);

		if (eventName == _missionDescription.missionTrackerEvent)
		{
            if (_missionDescription.missionType == MissionType.SingleEvent || _missionDescription.missionType == MissionType.VariableSingleEvent)
            {
                // Single events replace the value, so 300 then 200 leaves 200; SingleRun and
                // Cumulative missions add instead.
                missionValue = eventValue;
            }
            else
            {
                missionValue += eventValue;
            }

            if (_missionDescription.missionType == MissionType.Cumulative)
            {
                PlayerPrefs.SetFloat(_missionPrefsKey, missionValue);
            }
            CheckFinish();
		}

	}

	public bool CheckFinish(bool canNotify = true)
	{
		if (_isFinished)
			return _isFinished;

		bool alreadyNotified = PlayerPrefs.HasKey(_missionNotificationPrefsKey) && PlayerPrefs.GetInt(_missionNotificationPrefsKey, 0) == 1;

		if (missionValue >= _missionDescription.missionTargetValue || alreadyNotified)
		{
			_isFinished = true;
			EventTracker.Instance.ActivateEvent("MissionCompleted");

			if (canNotify && !alreadyNotified)
			{
				PlayerPrefs.SetInt(_missionNotificationPrefsKey, 1);

				NotificationsManager.Instance.NotifyMissionSuccess(GetDescriptionText());
			}
			
		}

		return _isFinished;
	}

	public void SkipAction()
	{
		if (!_isFinished)
		{
			// Writing both the flag and the target means later instances load as finished, and no
			// notification is sent.
			PlayerPrefs.SetInt(_missionNotificationPrefsKey, 1);
			PlayerPrefs.SetFloat(_missionPrefsKey, _missionDescription.missionTargetValue);
			_isFinished = true;
			EventTracker.Instance.ActivateEvent("MissionCompleted");
		}
	}
}
