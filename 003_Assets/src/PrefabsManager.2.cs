/*
 * Manages the placeable pieces of the level editor: loading templates, the cursor preview,
 * selection, clipboard and placing loaded chunk elements. Awake loads every prefab under each
 * Resources path into an inactive, script-less copy named "path/name"; the preview under
 * currentPrefab and every placed piece are instantiated from these. Selection works by reparenting
 * objects under the SelectedObjects object and fading their sprites to alpha 0.3; deselection
 * moves them back under the current layer at full alpha. The clipboard stores GameElementData
 * records, so pasting rebuilds objects through LevelChunkLoader just as loading a chunk does.
 */
using UnityEngine;
using System.Collections;
using System;

public class PrefabsManager : MonoBehaviour
{
    #region Atributes
    [HideInInspector]
    public ArrayList prefabsArray;

    public GameObject currentPrefab;

    private Vector3 lastPosition;

    private int selectedObjectIndex;

    public string[] pathNames;
    
    private ArrayList ClipBoard;
    private LevelEditorManager levelEditorManager;

    [HideInInspector]
    public GameObject SelectedObjects;
    #endregion Atributes
    #region Methods
    [HideInInspector]
    public int SelectedObjectIndex
    {
        get { return selectedObjectIndex; }
        // Wraps around the template list, e.g. with five templates 5 becomes 0 and -1 becomes 4,
        // so next/previous cycling never runs off either end.
        set
        {
            if (value >= prefabsArray.Count)
                selectedObjectIndex = 0;
            else if (value < 0)
                selectedObjectIndex = prefabsArray.Count - 1;
            else
                selectedObjectIndex = value;
        }
    }
    private void Awake()
    {
        prefabsArray = new ArrayList();
        foreach(string pathName in pathNames)
        {
            GameObject[] temp = Resources.LoadAll<GameObject>(pathName);
            foreach (GameObject prefabElement in temp)
            {
                GameObject intermediateObject = SelveFenUtils.InstantiatePrefab(prefabElement, Vector3.zero, null);
                disableScriptsAndColliders(intermediateObject);
                prefabsArray.Add(intermediateObject);
                // The "path/name" form is what later becomes a placed piece's prefab path once
                // "(Clone)" is stripped.
                intermediateObject.name = pathName + "/" + intermediateObject.name;
                // Kept inactive so templates stay out of the scene and out of physics queries.
                intermediateObject.SetActive(false);
            }
        }
        ClipBoard = new ArrayList();
        // Needs currentPrefab assigned and at least one template loaded, otherwise the indexing
        // below fails.
        ChangeCurrentPrefab();
        levelEditorManager = GetComponent<LevelEditorManager>();
        SelectedObjects = GameObject.Find("SelectedObjects");
        LevelEditorGlobals.EditorResolution = new Vector2(Screen.width, Screen.height);
        if (LevelEditorGlobals.PlayResolution == Vector2.zero)
            LevelEditorGlobals.PlayResolution = new Vector2(Screen.width, Screen.height);
    }

    public void ChangeCurrentPrefab()
    {
        foreach (Transform previousChild in currentPrefab.transform)
        {
            // Destroy is deferred to the end of the frame, so old preview children still exist
            // until then.
            Destroy(previousChild.gameObject);
        }

        GameObject g1 =  Instantiate(prefabsArray[SelectedObjectIndex] as GameObject) as GameObject;
        g1.transform.parent = currentPrefab.transform;
        g1.transform.localPosition = Vector3.zero;
        g1.SetActive(true);
        disableScriptsAndColliders(g1);
        
    }

    public void AddRowInCurrentPrefab()
    {
        Transform lastChild = currentPrefab.transform.GetChild(currentPrefab.transform.childCount - 1);
        Vector3 transformPosition = lastChild.position;

        // Spacing comes from the name: "Box" pieces step 0.5 and "Platform" pieces 1.1698 along x;
        // any other name returns -1 and no row is added. Example: last box at x = 2 puts the new
        // one at x = 2.5.
        float distance = GetDistanceByName(lastChild.name);

        if (distance == -1)
            return;

        lastPosition = new Vector3(transformPosition.x + distance, transformPosition.y, transformPosition.z);

        GameObject g1 = Instantiate(prefabsArray[SelectedObjectIndex] as GameObject) as GameObject;
        g1.transform.parent = currentPrefab.transform;
        g1.transform.position = lastPosition;
        g1.SetActive(true);
        disableScriptsAndColliders(g1);
    }

    private void disableScriptsAndColliders(GameObject gameObject)
    {
        // Placed pieces are inert in the editor: child 2D colliders and scripts are switched off,
        // except components whose text form contains GameElementSpriteController.
        Collider2D[] childColliders = gameObject.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D collider in childColliders)
        {
            collider.enabled = false;
        }


        MonoBehaviour[] childComponents = gameObject.GetComponentsInChildren<MonoBehaviour>(true);
        foreach (MonoBehaviour component in childComponents)
        {
            if (!component.ToString().Contains("GameElementSpriteController"))
                component.enabled = false;
        }

        // An enabled box collider on the root is what the raycasts, circle and area queries in the
        // selection methods hit.
        gameObject.AddComponent<BoxCollider2D>();
    }

    public void DeselectAll()
    {
        // Runs backwards because reparenting a child out of SelectedObjects shifts the indices of
        // those after it. Objects return to the current layer, whichever layer they were taken
        // from, with their sprites made opaque again.
        for (int i = SelectedObjects.transform.childCount - 1; i >= 0; i--)
        {
            Transform child = SelectedObjects.transform.GetChild(i);
            child.parent = levelEditorManager.EditorObjects.transform;
            foreach (SpriteRenderer spriteRenderer in child.gameObject.GetComponentsInChildren<SpriteRenderer>())
            {
                spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 1.0f);
            }
        }
    }

    public void SelectPrefabsByMagicWand(string name, bool multipleAddition, bool staffAddition)
    {
        if (!multipleAddition)
            DeselectAll();

        // Staff mode selects every piece in the current layer with the same base name; otherwise
        // the piece under the mouse is the seed for a flood fill of touching same-named pieces.
        if (staffAddition)
        {
            // Backwards, as in DeselectAll: each selection takes the piece out of the layer.
            for (int i = levelEditorManager.EditorObjects.transform.childCount - 1; i >= 0; i--)
            {
                Transform transform = levelEditorManager.EditorObjects.transform.GetChild(i);
                string gameObjectName = transform.gameObject.name.Replace("(Clone)", string.Empty);
                if (gameObjectName.Equals(name))
                    SelectPrefab(transform.gameObject, true);
            }
        }
        else
        {
            
            // A zero direction makes the raycast a point test at the mouse's world position.
            RaycastHit2D ray = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                    
            if (ray.collider != null)
                SelectRecursively(ray.collider.gameObject, true);
        }
    }

    void SelectRecursively(GameObject gameObject, bool multipleAddition)
    {
        if (!IsSelected(gameObject))
        {
            // Captured before SelectPrefab reparents the object, so neighbours are compared with
            // the layer the seed came from.
            Transform parent = gameObject.transform.parent;
            SelectPrefab(gameObject, multipleAddition);

            // Neighbours within 0.5 units with the same base name and parent are selected in turn;
            // the IsSelected check stops the recursion revisiting pieces.
            Collider2D[] colliders = Physics2D.OverlapCircleAll(gameObject.transform.position, 0.5f);

            foreach (Collider2D collider in colliders)
            {
                string intermediateCurrentName = collider.gameObject.name.Replace("(Clone)", string.Empty);
                string intermediateOuterName = gameObject.name.Replace("(Clone)", string.Empty);
                if (intermediateCurrentName.Equals(intermediateOuterName))
                {
                    if (collider.gameObject.transform.parent == parent)
                        SelectRecursively(collider.gameObject, multipleAddition);
                }
            }
        }
    }    

    public void SelectByRectangle(Vector2 point1, Vector2 point2)
    {
        // Every collider in the axis-aligned box spanned by the two corners is added to the
        // selection, never removed.
        Collider2D[] colliders = Physics2D.OverlapAreaAll(point1, point2);
        foreach (Collider2D collider in colliders)
        {
            SelectPrefab(collider.gameObject, true);
        }
    }

    public void SelectPrefab(GameObject prefab, bool multipleAddition)
    {
        // Already-selected objects are skipped, so repeated rectangle or flood passes do not
        // deselect others.
        if (IsSelected(prefab))
            return;

        if (multipleAddition)
        {
            prefab.transform.parent = SelectedObjects.transform;
        }
        else
        {
            DeselectAll();
            prefab.transform.parent = SelectedObjects.transform;
        }

        foreach (SpriteRenderer spriteRenderer in prefab.GetComponentsInChildren<SpriteRenderer>())
        {
            spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0.3f);
        }
    }

    private bool IsSelected(GameObject go)
    {
        // True for SelectedObjects itself and for any descendant, not only direct children.
        if (go.transform.IsChildOf(SelectedObjects.transform))
            return true;

        return false;
    }

    public void RemovePrefab(GameObject prefab)
    {
        Destroy(prefab);
    }

    public void CopySelectedPrefabs()
    {
        ClipBoard.Clear();
        foreach (GameObject selectedGameObject in GetSelectedObjects())
        {
            GameElementData gameElementData = new GameElementData();
            // Position is kept, while rotation and scale are reset to zero and one.
            gameElementData.prefabPath = selectedGameObject.name.Replace("(Clone)", string.Empty);
            gameElementData.position = selectedGameObject.transform.position;
            gameElementData.eulerAngles = Vector3.zero;
            gameElementData.scale = Vector3.one;
            ClipBoard.Add(gameElementData);
        }
    }

    public void PasteClipboardPrefabs()
    {
        DeselectAll();
        foreach (GameElementData gameElementData in ClipBoard)
        {
            GameObject intermediateElement = LevelChunkLoader.InstantiateElement(gameElementData, levelEditorManager.EditorObjects.transform);
            intermediateElement.name = gameElementData.prefabPath;
            // Offsets each pasted piece by 0.2 so it does not cover its source; the clipboard
            // keeps the original positions, so pasting twice puts both copies at the same offset.
            intermediateElement.transform.Translate(0.2f, 0.2f, 0);
            disableScriptsAndColliders(intermediateElement);
            SelectPrefab(intermediateElement, true);
            LevelEditorGlobals.HasUnsavedChanges = true;
        }
    }

    public GameObject[] GetSelectedObjects()
    {
        // A snapshot, so callers can reparent or destroy the objects while iterating.
        GameObject[] gameObjects = new GameObject[SelectedObjects.transform.childCount];
        for (int i = 0; i < gameObjects.Length; i++)
            gameObjects[i] = SelectedObjects.transform.GetChild(i).gameObject;

        return gameObjects;
    }

    public void CutPrefabs()
    {
        CopySelectedPrefabs();
        RemoveSelectedPrefabs();
        LevelEditorGlobals.HasUnsavedChanges = true;
    }

    public void RemoveSelectedPrefabs()
    {
        // Destroyed objects leave at the end of the frame, so until then they still count as
        // selected.
        for (int i = SelectedObjects.transform.childCount - 1; i >= 0; i--)
            RemovePrefab(SelectedObjects.transform.GetChild(i).gameObject);
    }

    public void ClearPrefabsInScene()
    {
        // Safe to destroy during this loop because Unity defers destruction to the end of the
        // frame.
        foreach (Transform previousChild in levelEditorManager.EditorObjects.transform)
        {
            Destroy(previousChild.gameObject);
        }
    }

    public void AddInSceneFromChunk(LevelChunkData chunk)
    {
        foreach (GameElementData gameElementData in chunk.gameElements)
        {
            AddInSceneFromGameElementData(gameElementData);
        }
    }

    public GameObject AddInSceneFromGameElementData(GameElementData gameElementData)
    {
        int layer = gameElementData.layer;
        // From the editor's list, not by Find, which skips a hidden (inactive) layer.
        GameObject goToAdd = null;
        // Matches by the "Layer n" name from the element's layer number.
        foreach (GameObject layerObject in levelEditorManager.LayersGameObjects)
            if (layerObject.name == "Layer " + layer)
                goToAdd = layerObject;
        // With no match a layer is created, named from the current count, e.g. with one layer it
        // becomes Layer 2 whatever number was requested.
        if (!goToAdd)
            goToAdd = levelEditorManager.CreateLayer();


        GameObject g = LevelChunkLoader.InstantiateElement(gameElementData, goToAdd.transform);
        g.name = gameElementData.prefabPath;
        disableScriptsAndColliders(g);
        return g;
    }

    private float GetDistanceByName(string objectName)
    {
        if (objectName.Contains("Box"))
            return 0.5f;
        if (objectName.Contains("Platform"))
            return 1.1698f;

        return -1;
    }
    #endregion Methods
}
