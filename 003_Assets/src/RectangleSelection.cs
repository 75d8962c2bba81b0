/*
 * Draws the rubber-band rectangle while the mouse drags and selects pieces under it. After the
 * camera renders, OnPostRender reads the drag start from EditorInputManager and the current mouse
 * position, turns both into world points, draws a translucent quad between them with GL, and
 * passes the same corners to PrefabsManager.SelectByRectangle. Selection therefore grows every
 * frame during the drag and is skipped while the GUI is handling an event.
 */
using UnityEngine;

public class RectangleSelection : MonoBehaviour
{
    // The vertex-colour shader that the editor camera's GL lines are drawn with.
    internal const string LineShader = "Shader \"Lines/Colored Blended\" {SubShader { Pass { " +
                "   Blend SrcAlpha OneMinusSrcAlpha " +
                "   ZWrite Off Cull Off Fog { Mode Off } " +
                "   BindChannels {" +
                "      Bind \"vertex\", vertex Bind \"color\", color }" +
                "} } }";
    /// <summary>
    /// Built lazily on the first rectangle and hidden from saving and the hierarchy.
    /// </summary>
    private Material lineMaterial;
    /// <summary>
    /// Translucent blue; the shader's alpha blending lets the scene show through.
    /// </summary>
    private Color mainColor = new Color(0.3f, 0.3f, 1.0f, 0.3f);

    private EditorInputManager editorInput;
    private PrefabsManager prefabsManager;
    private LevelEditorGUIManager guiManager;

    // Use this for initialization
    void Start()
    {
        editorInput = FindObjectOfType<EditorInputManager>();
        prefabsManager = FindObjectOfType<PrefabsManager>();
        guiManager = FindObjectOfType<LevelEditorGUIManager>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void CreateLineMaterial()
    {
        if (!lineMaterial)
        {
            lineMaterial = new Material(LineShader);

            lineMaterial.hideFlags = HideFlags.HideAndDontSave;
            lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
        }
    }

    // Will be called after all regular rendering is done
    void OnPostRender()
    {

        if (editorInput.isMakingRectangle && !guiManager.guiEventOn)
        {
            Vector3 initialPoint = Camera.main.ScreenToWorldPoint(editorInput.mouseLastPosition);
            Vector3 finalPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector3 difference = finalPoint - initialPoint; 
   
            CreateLineMaterial();
            lineMaterial.SetPass(0);

            GL.Color(mainColor);
            GL.Begin(GL.QUADS);

            // The four corners go in order around the rectangle at z 0.1, working for a drag in
            // any direction.
            GL.Vertex3(initialPoint.x, initialPoint.y, 0.1f);
            GL.Vertex3(initialPoint.x + difference.x, initialPoint.y, 0.1f);
            GL.Vertex3(initialPoint.x + difference.x, initialPoint.y + difference.y, 0.1f);
            GL.Vertex3(initialPoint.x, initialPoint.y + difference.y, 0.1f);

            GL.End();

            // Passes are additive, so shrinking the rectangle does not deselect pieces it covered
            // earlier.
            prefabsManager.SelectByRectangle(initialPoint, finalPoint);
        }
    }
}
