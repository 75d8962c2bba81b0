/// <summary>
/// Fluent builder for MissionDescription: Level creates it, each setter returns the same instance,
/// and CreateMission copies the fields into a new description. Defaults are target 1, SingleRun and
/// an empty event name. Tracking overwrites the type with the event's CategoryType, so Type,
/// InASingleRun or InMultipleRuns must be called after it.
/// </summary>
public class MissionFactory
{
	private readonly int _level = 1;
	private string _eventTracker = string.Empty;
	private int _target = 1;
	private MissionType _missionType = MissionType.SingleRun;

	public MissionFactory(int level)
	{
		_level = level;
	}

	public static MissionFactory Level(int level)
	{
		return new MissionFactory(level);
	}

	public MissionFactory Tracking(string eventTracker)
	{
		_eventTracker = eventTracker;
		_missionType = MissionEvent.GetDescription(eventTracker).CategoryType;
		return this;
	}

	public MissionFactory Target(int missionTarget)
	{
		_target = missionTarget;
		return this;
	}

	public MissionFactory Type(MissionType missionType)
	{
		_missionType = missionType;
		return this;
	}

	public MissionFactory InASingleRun()
	{
		_missionType = MissionType.SingleRun;
		return this;
	}

	public MissionFactory InMultipleRuns()
	{
		_missionType = MissionType.Cumulative;
		return this;
	}

	public MissionDescription CreateMission()
	{
		return new MissionDescription {
			missionType = _missionType,
			difficultLevel = _level,
			missionTargetValue = _target,
			missionTrackerEvent = _eventTracker,
		};
	}

	 
}
