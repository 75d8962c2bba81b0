/// <summary>
/// Whether a mission is open or completed; Default is zero.
/// </summary>
public enum MissionState
{
   Default,
   Completed
};
