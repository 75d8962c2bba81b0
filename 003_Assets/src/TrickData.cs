/// <summary>
/// The trick text shown during a run: the maneuver's description and the points it scores.
/// </summary>
public class TrickData
{
	public string description;
	public int points;
}
