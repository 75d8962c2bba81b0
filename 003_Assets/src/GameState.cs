/// <summary>
/// Game states, numbered from zero in declared order, Home being default.
/// </summary>
public enum GameState
{
   Home,
   Play,
   GameOver,
   Pause,
   FullScreenAd
};
