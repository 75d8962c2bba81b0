/// <summary>
/// Distinguishes achievements that accumulate progress from ones earned by one event.
/// </summary>
public enum AchievementType
{
   Cumulative,
   SingleEvent
};
