using TMPro;
using UnityEngine;

/// <summary>
/// The tutorial's explanation text: shows a step's rich text on the step's side of the screen
/// (its x mirrored for the left) and hides it.
/// </summary>
public class ExplanationTextController : MonoBehaviour
{
	private TextMeshProUGUI _label;

	void Awake()
	{
		_label = GetComponent<TextMeshProUGUI>();
		_label.text = string.Empty;
	}

	public void ShowTutorialText(TutorialIndicatorData data)
	{
		Vector3 position = transform.localPosition;
		position.x = Mathf.Abs(position.x) * (data.tutorialPosition == TutorialPosition.Right ? 1 : -1);
		transform.localPosition = position;

		_label.text = data.richText;
	}

	public void HideTutorial()
	{
		_label.text = string.Empty;
	}
}
