using System.Text;
using UnityEngine;

/// <summary>
/// Measures a TextMesh's text and wraps it at word boundaries to fit a width. The width of a line
/// is its character count times characterSize times CharacterWidth (an average advance in the
/// mesh's local units).
/// </summary>
public class TextSize
{
	private const float CharacterWidth = 0.8f;

	private readonly TextMesh _textMesh;

	public TextSize(TextMesh textMesh)
	{
		_textMesh = textMesh;
	}

	/// <summary>
	/// Breaks lines between words so that no line is wider than width; existing line breaks are
	/// kept, and a single word wider than width keeps a line to itself.
	/// </summary>
	public void FitToWidth(float width)
	{
		StringBuilder result = new StringBuilder();
		string[] paragraphs = _textMesh.text.Split('\n');

		for (int p = 0; p < paragraphs.Length; p++)
		{
			if (p > 0)
			{
				result.Append('\n');
			}

			string line = string.Empty;
			foreach (string word in paragraphs[p].Split(' '))
			{
				string candidate = line.Length == 0 ? word : line + " " + word;
				if (line.Length > 0 && GetWidth(candidate) > width)
				{
					result.Append(line).Append('\n');
					line = word;
				}
				else
				{
					line = candidate;
				}
			}
			result.Append(line);
		}

		_textMesh.text = result.ToString();
	}

	private float GetWidth(string line)
	{
		return line.Length * _textMesh.characterSize * CharacterWidth;
	}
}
