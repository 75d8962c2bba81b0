/// <summary>
/// The side the tutorial text shows on. Left is zero, so data that sets no position shows left.
/// </summary>
public enum TutorialPosition
{
   Left,
   Right
};
