/// <summary>
/// Static settings for one achievement; live progress is kept in GameAchievement.
/// </summary>
public class AchievementDescription
{
    // The name that will be displayed on the achievements UI
    public string name;
    // The event that will be monitored on the eventtracker
    public string achievementEvent;
    // The history key that achievement will be store at on player prefs
    public string prefsKey;
    // How long do we need to track the achievements
    public int targetValue;
    // The achievement will record and show how many times has been completed
    public bool isIncremental;
    // Some achievements will simply record the last event, while other will aggregate them
    public AchievementType type;
    // The key that we can find this achievement on the play market or game center.
    public string googlePlayId;
    public string gameCenterId;

    /// <summary>
    /// Always returns the Google Play id; gameCenterId is not read here.
    /// </summary>
    public string StoreId()
    {
    	return this.googlePlayId;
    }
}
