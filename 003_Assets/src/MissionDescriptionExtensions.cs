/// <summary>
/// Builds localized mission sentences from the MissionEvent table. GetMissionText fills the event's
/// Description template with the target rendered by Describe (for example, 5 becomes "5 " plus the
/// counted noun) and then appends the run-type phrase. GetMissionIncompleteText appends the
/// RunningDescription template, filled with the value it is given. GetDescription maps SingleRun
/// and Cumulative to localized phrases, and any other type yields ". ".
/// </summary>
public static class MissionDescriptionExtensions
{
	public static string GetMissionText(this string eventTracker, int missionTarget, MissionType missionType = MissionType.SingleRun)
	{
		MissionCategoryDescription missionDescription = MissionEvent.GetDescription(eventTracker);
		return string.Format ( 
		                      missionDescription.Description, 
		                      missionTarget.Describe(missionDescription.DescriptionCount, missionDescription.DescriptionCountPlural)) + GetDescription(missionType);
	}

	public static string GetMissionIncompleteText(this string eventTracker, int missionTarget, int currentValue, MissionType missionType = MissionType.SingleRun)
	{
		MissionCategoryDescription missionDescription = MissionEvent.GetDescription(eventTracker);
		return eventTracker.GetMissionText(missionTarget, missionType) + string.Format(
		                                            missionDescription.RunningDescription, 
		                                            currentValue.Describe(missionDescription.DescriptionCount, missionDescription.DescriptionCountPlural));
	}

	public static string GetDescription(this MissionType missionRunType)
	{
		// This default is kept for every type other than SingleRun and Cumulative, such as
		// SingleEvent.
		string missionRunTypeDescription = ". ";
		
		if ( missionRunType == MissionType.SingleRun )
        {
			missionRunTypeDescription = I18NManager.languageManager.GetTextValue("Missions.Description.InASingleRun");
        }
        else if ( missionRunType == MissionType.Cumulative )
        {
			missionRunTypeDescription = I18NManager.languageManager.GetTextValue("Missions.Description.InMultipleRuns");
        }
		
		return missionRunTypeDescription;
	}
}
