/// <summary>
/// The two ways a run ends; WaitTextController shows "Time's Up!" only for TimeIsUp.
/// </summary>
public enum WaytoDie
{
   TimeIsUp,
   GameOver
};
