using UnityEngine;

/// <summary>
/// The level editor's snap grid: pieces snap to multiples of largeStep, shifted up by offsetY. While
/// enabled it draws the grid lines over the visible area; OnPostRender runs only on a script
/// attached to a camera.
/// </summary>
public class GridManager : MonoBehaviour
{
	public float largeStep = 0.5f;
	public float offsetY = 0f;
	public Color gridColor = new Color(1f, 1f, 1f, 0.2f);

	private Material lineMaterial;

	void OnPostRender()
	{
		Vector3 min = Camera.main.ViewportToWorldPoint(Vector3.zero);
		Vector3 max = Camera.main.ViewportToWorldPoint(Vector3.one);

		// GL draws with the material pass set last, so the grid sets its own blended vertex-colour pass.
		if (!lineMaterial)
			lineMaterial = new Material(RectangleSelection.LineShader);
		lineMaterial.SetPass(0);

		GL.Begin(GL.LINES);
		GL.Color(gridColor);

		for (float x = Mathf.Floor(min.x / largeStep) * largeStep; x <= max.x; x += largeStep)
		{
			GL.Vertex3(x, min.y, 0f);
			GL.Vertex3(x, max.y, 0f);
		}
		for (float y = Mathf.Floor((min.y - offsetY) / largeStep) * largeStep + offsetY; y <= max.y; y += largeStep)
		{
			GL.Vertex3(min.x, y, 0f);
			GL.Vertex3(max.x, y, 0f);
		}

		GL.End();
	}
}
