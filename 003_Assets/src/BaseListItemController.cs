/*
 * Base for a ranking row whose name, position and score live only in their Text components, so the
 * properties read and write those texts. Setting Color tints all three texts at once, and a row
 * click sends the row itself upward by message.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class BaseListItemController : MonoBehaviour
{
	public object Tag;

	public Text NameTextComponent;
	public Text PositionTextComponent;
    public Text ScoreTextComponent;
	
	public int RowNumber;

	private Color color;

	public string Name {
		get {
			return NameTextComponent.text;
		}

		set {
			NameTextComponent.text = value;
		}
	}

	/// <summary>
	/// Position and Score parse the shown text back; text that is not a whole number, such as an
	/// empty label, reads as 0.
	/// </summary>
	public int Position {
		get {
			int position = 0;
			int.TryParse(PositionTextComponent.text, out position);

			return position;
		}

		set {
			PositionTextComponent.text = string.Format("{0}", value);
		}
	}

	public int Score {
		get {
			int score = 0;
			int.TryParse(ScoreTextComponent.text, out score);

			return score;
		}

		set {
			ScoreTextComponent.text = string.Format("{0}", value);
		}
	}

	public Color Color {
		get {
			return color;
		}

		set {
			color = value;
			NameTextComponent.color = color;
			PositionTextComponent.color = color;
			ScoreTextComponent.color = color;
		}
	}

	private void onRankingListItemButtonClicked()
	{
		SendMessageUpwards("OnRankingListItemButtonClicked", this);
	}
}
