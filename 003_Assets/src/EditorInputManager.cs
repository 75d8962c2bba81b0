/*
 * Turns keyboard and mouse input into level-editor actions each frame, driven by the shared
 * LevelEditorGlobals.EditorMode. Escape and the number keys set the mode first, then the branch
 * for that mode runs: None selects, nudges and starts rectangle selection, Move pans and zooms the
 * main camera, Brush stamps and cycles prefabs, and Wand selects by name. Shortcuts that ignore
 * the mode then handle the clipboard, deletion, saving, the grid, collapsing windows and moving
 * the RightMargin object. The work is passed to PrefabsManager and LevelEditorManager on the same
 * GameObject and to the scene's LevelEditorGUIManager, all cached in Start, which must run before
 * Update uses them.
 */
using System;
using System.Linq;
using UnityEngine;
public class EditorInputManager : MonoBehaviour
{
    private PrefabsManager prefabsManager;

    private LevelEditorGUIManager guiManager;

    private LevelEditorManager levelEditorManager;

    /// <summary>
    /// Set to the cursor on a left press in None mode and reset to zero on release; nothing in this
    /// class reads it.
    /// </summary>
    public Vector3 mouseLastPosition = Vector3.zero;

    /// <summary>
    /// Only the M key changes this, and nothing in this class reads it.
    /// </summary>
    public bool isDragging;

    /// <summary>
    /// Orthographic size captured in Start and restored by a middle click in Move mode.
    /// </summary>
    private float initialCameraZoom;

    /// <summary>
    /// Set by a left press in None mode that hits no editor object and lands outside the toolbar;
    /// cleared when the button is released.
    /// </summary>
    public bool isMakingRectangle;

    /// <summary>
    /// Screen position of the left press that started a Move-mode pan.
    /// </summary>
    private Vector3 dragOrigin = Vector3.zero;

    // Use this for initialization
    void Start()
    {
        // PrefabsManager and LevelEditorManager must sit on this same GameObject, while the GUI
        // manager is searched for anywhere in the scene.
        this.prefabsManager = this.GetComponent<PrefabsManager>();
        this.guiManager = FindObjectOfType<LevelEditorGUIManager>();
        this.levelEditorManager = this.GetComponent<LevelEditorManager>();
        this.initialCameraZoom = Camera.main.orthographicSize;
    }

    // Update is called once per frame
    void Update()
    {
        // Mode keys are read before the mode branches, so a switch takes effect in the same frame,
        // and only one mode branch runs per frame.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Alpha1))
        {
            LevelEditorGlobals.EditorMode = EditorModeEnum.None;
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            LevelEditorGlobals.EditorMode = EditorModeEnum.Move;
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            LevelEditorGlobals.EditorMode = EditorModeEnum.Brush;
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            LevelEditorGlobals.EditorMode = EditorModeEnum.Wand;
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            this.guiManager.ShowHideBrushWindow();
        }
        if (LevelEditorGlobals.EditorMode == EditorModeEnum.None)
        {
            if (Input.GetMouseButtonDown(0))
            {
                this.mouseLastPosition = Input.mousePosition;
                bool flag = Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl);
                // A raycast with a zero direction is a point test at the cursor's world position;
                // only a collider whose object is a direct child of EditorObjects counts as an
                // editor object.
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if (hit.collider != null && hit.collider.gameObject.transform.parent == this.levelEditorManager.EditorObjects.transform)
                {
                    this.prefabsManager.SelectPrefab(hit.collider.gameObject, flag);
                }
                else
                {
                    this.prefabsManager.DeselectAll();
                    // make window rect y flipped
                    Rect toolbarFlippedRect = guiManager.toolbarRect;
                    // GUI rects measure y from the top, but Input.mousePosition measures it from
                    // the bottom. On a 1080-pixel screen, a toolbar at y 0 with height 40 flips to
                    // cover y 1040 to 1080, so a press on the toolbar starts no rectangle.
                    toolbarFlippedRect.y = Screen.height - toolbarFlippedRect.y - toolbarFlippedRect.height;
                    if (this.isMakingRectangle == false && toolbarFlippedRect.Contains(Input.mousePosition) == false)
                    {
                        this.isMakingRectangle = true;
                    }
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                // Releasing the button ends both the DragObject drag flag and rectangle selection.
                DragObject.isDragging = false;
                this.mouseLastPosition = Vector3.zero;
                this.isMakingRectangle = false;
            }
            
            // Arrow keys move every selected object at 1 world unit per second, or at 4 with
            // LeftShift (1 + 3). Scaling by Time.deltaTime keeps the speed independent of frame
            // rate. They run only while no Ctrl key is held.
            if (Input.GetKey(KeyCode.LeftControl) == false && Input.GetKey(KeyCode.RightControl) == false)
            {
                float zoomSpeedModifier = 0f;
                if (Input.GetKey(KeyCode.LeftShift))
                {
                    zoomSpeedModifier = 3f;
                }
                if (Input.GetKey(KeyCode.LeftArrow))
                {
                    foreach (GameObject currentObj in this.prefabsManager.GetSelectedObjects())
                    {
                        currentObj.transform.position = new Vector3(
                            currentObj.transform.position.x - (1f + zoomSpeedModifier) * Time.deltaTime, 
                            currentObj.transform.position.y, 
                            currentObj.transform.position.z
                        );
                        // Only an actual move marks the level unsaved; with nothing selected, the
                        // loop body never runs.
                        LevelEditorGlobals.HasUnsavedChanges = true;
                    }
                }
                if (Input.GetKey(KeyCode.RightArrow))
                {
                    foreach (GameObject currentObj in this.prefabsManager.GetSelectedObjects())
                    {
                        currentObj.transform.position = new Vector3(
                            currentObj.transform.position.x + (1f + zoomSpeedModifier) * Time.deltaTime, 
                            currentObj.transform.position.y, 
                            currentObj.transform.position.z
                        );
                        LevelEditorGlobals.HasUnsavedChanges = true;
                    }
                }
                if (Input.GetKey(KeyCode.UpArrow))
                {
                    foreach (GameObject currentObj in this.prefabsManager.GetSelectedObjects())
                    {
                        Vector3 finalPos = new Vector3(
                                                currentObj.transform.position.x, 
                                                currentObj.transform.position.y + (1f + zoomSpeedModifier) * Time.deltaTime, 
                                                currentObj.transform.position.z
                                            );
                        // Objects whose name contains Water or Island have y forced to
                        // PrefabOnWaterPosY, so vertical nudges leave them at that height.
                        if (currentObj.name.Contains("Water") || currentObj.name.Contains("Island"))
                        {
                            finalPos.y = PrefabsSpecifics.PrefabOnWaterPosY(currentObj.name);
                        }
                        currentObj.transform.position = finalPos;
                        LevelEditorGlobals.HasUnsavedChanges = true;
                    }
                }
                if (Input.GetKey(KeyCode.DownArrow))
                {
                    foreach (GameObject currentObj in this.prefabsManager.GetSelectedObjects())
                    {
                        Vector3 finalPos = new Vector3(
                                                currentObj.transform.position.x, 
                                                currentObj.transform.position.y - (1f + zoomSpeedModifier) * Time.deltaTime, 
                                                currentObj.transform.position.z
                                            );
                        if (currentObj.name.Contains("Water") || currentObj.name.Contains("Island"))
                        {
                            finalPos.y = PrefabsSpecifics.PrefabOnWaterPosY(currentObj.name);
                        }
                        currentObj.transform.position = finalPos;
                        LevelEditorGlobals.HasUnsavedChanges = true;
                    }
                }
            }
        }
        if (LevelEditorGlobals.EditorMode == EditorModeEnum.Move)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // The press only records the origin; returning here skips every later shortcut in
                // this frame.
                dragOrigin = Input.mousePosition;
                return;
            }

            if (Input.GetMouseButton(0))
            {
                // The offset from the press point, in viewport units, is applied again on every
                // frame the button is held. The camera therefore keeps panning while the cursor
                // stays away from the origin, faster the farther it is, and the negation moves the
                // camera opposite to the cursor.
                Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition - dragOrigin);
                Vector3 move = new Vector3(-pos.x, -pos.y, -10);

                Camera.main.transform.Translate(move, Space.World);
                // Translate also shifted z by -10, so z is set back to -10 to keep the camera at a
                // fixed depth.
                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, -10f);
            }

            if (Input.GetAxis("Mouse ScrollWheel") != 0f && Camera.main.orthographicSize > Input.GetAxis("Mouse ScrollWheel"))
            {
                // Scrolling up makes the orthographic size smaller, which zooms in; a step that
                // would take it to zero or below is not taken.
                Camera.main.orthographicSize -= Input.GetAxis("Mouse ScrollWheel");
            }

            if (Input.GetMouseButtonDown(2))
            {
                Camera.main.orthographicSize = initialCameraZoom;
            }
        }
        if (LevelEditorGlobals.EditorMode == EditorModeEnum.Brush)
        {
            if (Input.GetKeyDown(KeyCode.D))
            {
                this.prefabsManager.AddRowInCurrentPrefab();
            }
            // Q or scroll up steps the brush index forward, and E or scroll down steps it back;
            // the else allows at most one step per frame.
            if (Input.GetKeyDown(KeyCode.Q) || Input.GetAxis("Mouse ScrollWheel") > 0f)
            {
                this.prefabsManager.SelectedObjectIndex++;
                this.prefabsManager.ChangeCurrentPrefab();
            } else if (Input.GetKeyDown(KeyCode.E) || Input.GetAxis("Mouse ScrollWheel") < 0f)
            {
                this.prefabsManager.SelectedObjectIndex--;
                this.prefabsManager.ChangeCurrentPrefab();
            }
            if (Input.GetMouseButtonDown(0))
            {
                // Children are moved under EditorObjects from the last index down, because each
                // reparent shrinks currentPrefab's child list; counting up would skip every other
                // child.
                for (int i = this.prefabsManager.currentPrefab.transform.childCount-1; i >= 0; i--)
                {
                    this.prefabsManager.currentPrefab.transform.GetChild(i).parent = this.levelEditorManager.EditorObjects.transform;
                }
                // ChangeCurrentPrefab is called again once the brush has been emptied into the
                // level.
                this.prefabsManager.ChangeCurrentPrefab();
                LevelEditorGlobals.HasUnsavedChanges = true;
            }
        }
        if (LevelEditorGlobals.EditorMode == EditorModeEnum.Wand)
        {
            if (Input.GetMouseButtonDown(0))
            {
                bool isMultiSelect = Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl);
                bool selectOnlyVisible = Input.GetKey(KeyCode.LeftShift);
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if (hit.collider != null && hit.collider.gameObject.transform.parent == this.levelEditorManager.EditorObjects.transform)
                {
                    // Instances carry a (Clone) suffix, and removing it gives the base name passed
                    // to the wand select, with Ctrl as multi-select and LeftShift as visible-only.
                    string name = hit.collider.gameObject.name.Replace("(Clone)", string.Empty);
                    this.prefabsManager.SelectPrefabsByMagicWand(name, isMultiSelect, selectOnlyVisible);
                }
                else
                {
                    this.prefabsManager.DeselectAll();
                }
            }
        }
        // Clipboard shortcuts check only the left Ctrl key.
        if (Input.GetKeyDown(KeyCode.C) && (Input.GetKey(KeyCode.LeftControl)))
        {
            this.prefabsManager.CopySelectedPrefabs();
        }
        if (Input.GetKeyDown(KeyCode.V) && (Input.GetKey(KeyCode.LeftControl)))
        {
            this.prefabsManager.PasteClipboardPrefabs();
        }
        if (Input.GetKeyDown(KeyCode.X) && (Input.GetKey(KeyCode.LeftControl)))
        {
            this.prefabsManager.CutPrefabs();
        }

        if (Input.GetKeyDown(KeyCode.M))
        {
            this.isDragging = !this.isDragging;
        }

        // In any mode, LeftShift with an arrow key moves the RightMargin object at 2 units per
        // second while the SelectedObjects holder has no children. GameObject.Find looks the
        // object up by name on every such frame.
        if (Input.GetKey(KeyCode.LeftArrow) && Input.GetKey(KeyCode.LeftShift) && this.prefabsManager.SelectedObjects.transform.childCount == 0)
        {
            GameObject rightMg = GameObject.Find("RightMargin");
            rightMg.transform.position = new Vector3(rightMg.transform.position.x - 2f * Time.deltaTime, 
                                            rightMg.transform.position.y, 
                                            rightMg.transform.position.z);
            LevelEditorGlobals.HasUnsavedChanges = true;
        }
        if (Input.GetKey(KeyCode.RightArrow) && Input.GetKey(KeyCode.LeftShift) && this.prefabsManager.SelectedObjects.transform.childCount == 0)
        {
            GameObject rightMg = GameObject.Find("RightMargin");
            rightMg.transform.position = new Vector3(rightMg.transform.position.x + 2f * Time.deltaTime, 
                                            rightMg.transform.position.y, 
                                            rightMg.transform.position.z);
            LevelEditorGlobals.HasUnsavedChanges = true;
        }
        
        // C without left Ctrl collapses windows, so it never fires together with Ctrl+C;
        // RightCtrl+C ends up here.
        if (Input.GetKeyDown(KeyCode.C) && Input.GetKey(KeyCode.LeftControl) == false)
        {
            this.guiManager.CollapseWindows();
        }

        if (Input.GetKeyDown (KeyCode.Delete)) {
            this.prefabsManager.RemoveSelectedPrefabs();
            // The level is marked unsaved even when nothing was selected.
            LevelEditorGlobals.HasUnsavedChanges = true;
        }
        if (Input.GetKeyDown (KeyCode.S))
        {
            // Unlike the clipboard keys, saving accepts either Ctrl key.
            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) {
                this.levelEditorManager.SaveChunk();
            }
        }
        if (Input.GetKeyDown (KeyCode.G))
        {
            this.levelEditorManager.HideShowGrid();
        }
    }
}
