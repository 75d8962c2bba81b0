/// <summary>
/// TutorialManager steps through these by adding 1, so the order is the order of the tutorial and
/// End comes last.
/// </summary>
public enum TutorialStateEnum
{
   Tap,
   DoubleJump,
   Dive,
   Time,
   GetTime,
   End
};
