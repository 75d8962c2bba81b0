/*
 * Plain data for a mission category: its type, which defaults to a single run, and its localized
 * texts.
 */
using UnityEngine;

public class MissionCategoryDescription
{
	public MissionType CategoryType = MissionType.SingleRun;
	public string Description;
	public string DescriptionCount;
	public string DescriptionCountPlural = string.Empty;
	public string RunningDescription = I18NManager.languageManager.GetTextValue ("Missions.Description.Left");
}
