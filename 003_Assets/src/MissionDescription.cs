/*
 * Describes one mission. GetPrefsKey joins the tracker event and the target with "_", so "jump"
 * and 10 give "jump_10".
 */
using UnityEngine;

public class MissionDescription 
{
	public MissionType missionType;
	public MissionCategoryDescription missionCategory;
	public string missionTrackerEvent;

	public int difficultLevel;

	public int missionTargetValue;

	public string GetPrefsKey()
	{
		 return missionTrackerEvent + "_"+ missionTargetValue;
	}
}
