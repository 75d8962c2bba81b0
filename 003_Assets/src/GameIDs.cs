/// <summary>
/// Holds Google Play and Game Center leaderboard IDs as compile-time constants.
/// </summary>
public class GameIDs
{
    public const string GooglePlayLeaderboardID = "YOUR_GOOGLE_PLAY_LEADERBOARD_ID";
    public const string GameCenterLeaderboardID = "YOUR_GAME_CENTER_LEADERBOARD_ID";
}
