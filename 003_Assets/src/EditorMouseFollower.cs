/*
 * Makes this object and its children follow the cursor in Brush mode, snapping to the grid when it
 * is enabled; in any other mode it destroys its children instead.
 */
using UnityEngine;

public class EditorMouseFollower : MonoBehaviour {

    LevelEditorManager levelEditorManager;
    GridManager gridManager;

	// Use this for initialization
	void Start () {
        this.levelEditorManager = FindObjectOfType<LevelEditorManager>();
        this.gridManager = FindObjectOfType<GridManager>();
	}
	
	// Update is called once per frame
	void Update () {
        if (LevelEditorGlobals.EditorMode != EditorModeEnum.Brush)
        {
            if (this.transform.childCount > 0)
            {
                foreach (Transform child in this.transform)
                {
                    // Destroy is deferred to the end of the frame, so the foreach still visits
                    // every child.
                    Destroy(child.gameObject);
                }
            }
            return;
        }
        Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mouse.z = 0;
        if (this.levelEditorManager.IsGridEnabled)
        {
            mouse.x = Mathf.Round(mouse.x / this.gridManager.largeStep)*this.gridManager.largeStep;
            // x snaps to multiples of largeStep, and y to multiples shifted by offsetY. With
            // largeStep 0.5 and offsetY 0.2, a cursor at (1.3, 1.1) goes to (1.5, 1.2).
            mouse.y = (Mathf.Round((mouse.y-this.gridManager.offsetY)/ this.gridManager.largeStep) * this.gridManager.largeStep) + this.gridManager.offsetY;
        }
        if (this.gameObject.transform.childCount > 0)
        {
            string name = this.gameObject.transform.GetChild(0).name;
            // Only the first child's name decides whether y is forced to the water height.
            if (name.Contains("Water") || name.Contains("Island"))
            {
                mouse.y = PrefabsSpecifics.PrefabOnWaterPosY(name);
            }
        }
        this.transform.position = mouse;
    }
}
