/// <summary>
/// One tutorial step's text (rich text tags allowed) and the side it shows on.
/// </summary>
public class TutorialIndicatorData
{
	public string richText;
	public TutorialPosition tutorialPosition;
}
