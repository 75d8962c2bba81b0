/*
 * After the camera renders, draws four horizontal guide lines: a blue one at the water height and
 * red ones at the jump, double-jump and dive heights. Each line spans the main camera's visible
 * width, so it stays across the screen while panning.
 */
using UnityEngine;

public class EditorLineMarkers : MonoBehaviour {

    /// <summary>
    /// Fixed world y heights of the four lines.
    /// </summary>
    private const float waterMark = -0.3f;
    private const float firstJumpMark = 1.61037f;
    private const float doubleJumpMark = 2.913579f;
    private const float diveMark = -2.691637f;

    private Material lineMaterial;

    void OnPostRender() {

        // GL draws with the material pass set last, so the lines set their own vertex-colour pass.
        if (!lineMaterial)
            lineMaterial = new Material(RectangleSelection.LineShader);
        lineMaterial.SetPass(0);

        GL.Begin( GL.LINES );
        GL.Color (Color.blue);
        // Viewport x 0 and 1 map to the left and right screen edges in world space.
        GL.Vertex3(Camera.main.ViewportToWorldPoint(Vector3.zero).x, waterMark, 0f);
        GL.Vertex3(Camera.main.ViewportToWorldPoint(Vector3.one).x, waterMark, 0f);
        GL.End();

        GL.Begin( GL.LINES );
        GL.Color (Color.red);
        GL.Vertex3(Camera.main.ViewportToWorldPoint(Vector3.zero).x, firstJumpMark, 0f);
        GL.Vertex3(Camera.main.ViewportToWorldPoint(Vector3.one).x, firstJumpMark, 0f);
        GL.End();

        GL.Begin( GL.LINES );
        GL.Color (Color.red);
        GL.Vertex3(Camera.main.ViewportToWorldPoint(Vector3.zero).x, doubleJumpMark, 0f);
        GL.Vertex3(Camera.main.ViewportToWorldPoint(Vector3.one).x, doubleJumpMark, 0f);
        GL.End();

        GL.Begin( GL.LINES );
        GL.Color (Color.red);
        GL.Vertex3(Camera.main.ViewportToWorldPoint(Vector3.zero).x, diveMark, 0f);
        GL.Vertex3(Camera.main.ViewportToWorldPoint(Vector3.one).x, diveMark, 0f);
        GL.End();
    }
}
