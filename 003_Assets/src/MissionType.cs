/// <summary>
/// Kinds of mission; SingleRun, the first member, is the default value.
/// </summary>
public enum MissionType
{
   SingleRun,
   Cumulative,
   SingleEvent,
   VariableSingleEvent
};
