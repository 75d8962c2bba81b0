/*
 * Drives the level editor's chunk workflow: starting, opening and saving level chunks, and
 * managing the layer objects the pieces live under. Chunk metadata is held twice, in this
 * component's fields (edited through the GUI) and in LevelEditorGlobals; new, open and save copy
 * values between the two in different directions. Layers are kept as two parallel lists, one of
 * Layer records and one of scene objects, matched by index and by the name "Layer n". Saving
 * checks the fields, switches the GUI and grid off, writes the XML, and after a half-second Invoke
 * switches them back and refreshes the cached thumbnail data.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using System;
using System.IO;

public class LevelEditorManager : MonoBehaviour
{
    #region Attributes

    //static path vars
    public const string chunksPath = "LevelEditorData/LevelChunks";
    public const string brushesPath = "LevelEditorData/Brushes";

    //references
    [HideInInspector]
    public PrefabsManager PrefabsManager;
    [HideInInspector]
    public LevelEditorGUIManager GuiManager;
    [HideInInspector]
    public GameObject EditorObjects;
    [HideInInspector]
    public GridManager GridManager;

    [HideInInspector]
    public string chunkName = string.Empty;
    [HideInInspector]
    public string difficulty = string.Empty;
    [HideInInspector]
    public string author = string.Empty;
    [HideInInspector]
    public string GUID = string.Empty;
    [HideInInspector]
    public DateTime created;
    [HideInInspector]
    public DateTime lastEdited;

    [HideInInspector]
    public bool wowMoment;
    [HideInInspector]
    public bool timeExtender;

    /// <summary>
    /// Holds ChunkThumbnail entries; endSave matches them against the GUID field to refresh the
    /// cached elements of the chunk just saved.
    /// </summary>
    [HideInInspector]
    public ArrayList thumbnailPlaylist;
    /// <summary>
    /// Parallel to LayersGameObjects: index i of each list describes the same layer, and both are
    /// named "Layer " + (i + 1). Every layer method keeps the two in step.
    /// </summary>
    [HideInInspector]
    public ArrayList Layers;
    internal ArrayList LayersGameObjects;

    [HideInInspector]
    public bool IsGridEnabled;

    /// <summary>
    /// Chunk name under which the current chunk's files were last written or loaded; SaveChunk
    /// compares it with chunkName to decide whether the old files must be deleted.
    /// </summary>
    private string originalChunkName = string.Empty;
    #endregion Attributes

    #region Methods

    private static LevelEditorManager _instance = null;

    public static LevelEditorManager Instance
    {
        get
        {
            // Created on first use. AddComponent runs Awake straight away on an active object, and
            // Awake sets _instance, so the getter returns the new component.
            if (_instance == null)
            {
                GameObject LevelEditorManagerGameObject = SelveFenUtils.NewGameObject(
                    "LevelEditorManager",
                    Tags.LevelEditorManager,
                    SelveFenUtils.IconType.Tab, SelveFenUtils.IconColor.Gray);

                LevelEditorManagerGameObject.AddComponent<LevelEditorManager>();
            }

            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
        thumbnailPlaylist = new ArrayList();
        LevelEditorGlobals.IsInEditMode = true;
        LevelEditorGlobals.IsInEditor = true;
    }

    // Use this for initialization
    void Start()
    {
        this.PrefabsManager = GetComponent<PrefabsManager>();
        this.GuiManager = FindObjectOfType<LevelEditorGUIManager>();
        this.EditorObjects = GameObject.Find("Layer 1");
        this.GridManager = FindObjectOfType<GridManager>();

        // Starts with exactly one layer, selected and bound to the scene's "Layer 1" object;
        // RemoveAllLayers and RemoveLayer rely on index 0 always existing.
        Layers = new ArrayList();
        Layers.Add(new Layer() { Name = "Layer 1", Visible = true, Selected = true });
        LayersGameObjects = new ArrayList();
        LayersGameObjects.Add(GameObject.Find("Layer 1"));

        this.IsGridEnabled = true;

        LevelEditorGlobals.levelData = new LevelChunkData();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void NewChunk()
    {
        // Leaves only Layer 1, selected, so the ClearPrefabsInScene call below empties that layer.
        RemoveAllLayers();

        chunkName = LevelEditorGlobals.currentChunkName = string.Empty;
        this.author = LevelEditorGlobals.currentChunkOriginalAuthor = string.Empty;
        this.author = LevelEditorGlobals.currentChunkLastAuthor = string.Empty;
        this.difficulty = LevelEditorGlobals.currentChunkDifficulty = string.Empty;
        wowMoment = LevelEditorGlobals.currentChunkWow = false;
        timeExtender = LevelEditorGlobals.currentChunkHasExtender = false;
        GUID = LevelEditorGlobals.currentChunkGUID = string.Empty;
        // new DateTime() is 1/1/0001, the value SaveChunk treats as "never saved" and replaces
        // with the current time.
        created = LevelEditorGlobals.currentChunkCreated = new DateTime();
        lastEdited = LevelEditorGlobals.currentChunkLastEdited = new DateTime();

        this.PrefabsManager.ClearPrefabsInScene();
    }

    public void SaveChunk()
    {
        // Nothing is changed or written when a field fails validation; the popup lists the fields.
        if (hasErrorOnSaveData())
            return;

        // GUI and grid are switched off while the XML is generated and back on in endSave.
        // HideShowGrid toggles, so the pair of calls restores whatever grid state existed before.
        GuiManager.enabled = false;
        HideShowGrid();

        if (string.IsNullOrEmpty(LevelEditorGlobals.currentChunkGUID))
        {
            Guid guid = Guid.NewGuid();
            LevelEditorGlobals.currentChunkGUID = guid.ToString();
        }

        // Equal to new DateTime(1,1,1) only for a chunk that was never saved or loaded, so the
        // creation date is set once and kept afterwards.
        if (DateTime.Compare(LevelEditorGlobals.currentChunkCreated, new DateTime(1,1,1)) == 0)
        {
            LevelEditorGlobals.currentChunkCreated = DateTime.Now;
        }

        LevelEditorGlobals.currentChunkLastEdited = DateTime.Now;

        // On a rename the files written under the previous name are removed, e.g. name Cave1 and
        // GUID g give LevelEditorData/LevelChunks/level_chunk_Cave1_{g}.xml and the .png beside
        // it. File.Delete does not throw when the file is absent, so this also passes on a first
        // save where the previous name is empty.
        if (!originalChunkName.Equals(this.chunkName) && !string.IsNullOrEmpty(LevelEditorGlobals.currentChunkGUID))
        {
            File.Delete(chunksPath
                         + Path.DirectorySeparatorChar
                         + @"level_chunk_"
                         + originalChunkName
                         + "_{"
                         + LevelEditorGlobals.currentChunkGUID
                         + "}.xml");

            File.Delete(chunksPath
                         + Path.DirectorySeparatorChar
                         + @"level_chunk_"
                         + originalChunkName
                         + "_{"
                         + LevelEditorGlobals.currentChunkGUID
                         + "}.png");
        }

        LevelEditorGlobals.currentChunkName = this.chunkName;
        LevelEditorGlobals.currentChunkDifficulty = this.difficulty;
        LevelEditorGlobals.currentChunkWow = wowMoment;
        LevelEditorGlobals.currentChunkHasExtender = timeExtender;

        // The original author is filled only once; every save overwrites the last author.
        if (string.IsNullOrEmpty(LevelEditorGlobals.currentChunkOriginalAuthor))
        {
            LevelEditorGlobals.currentChunkOriginalAuthor = this.author;
        }

        LevelEditorGlobals.currentChunkLastAuthor = this.author;
        
        GuiManager.RefreshData();

        LevelEditorGlobals.levelData.gameElements = new ArrayList();
        LevelEditorGlobals.levelData.leftMargin = Vector3.zero;
        // The left margin is always the origin; only the right margin is read from the scene.
        LevelEditorGlobals.levelData.rightMargin = GameObject.Find("RightMargin").transform.position;

        // Only direct children of the currently selected layer are gathered into the level data.
        foreach (Transform child in EditorObjects.transform)
            LevelEditorGlobals.levelData.gameElements.Add(child.gameObject);

        // The value returned by the generator becomes the name compared with chunkName on the next
        // save.
        originalChunkName = XMLGenerator.GenerateLevelXML();

        // Invoked by method name, so renaming endSave would silently stop the GUI and grid from
        // being restored.
        Invoke("endSave", 0.5f);
    }

    private bool hasErrorOnSaveData()
    {
        bool hasInvalidEntries = false;
        string textWarn = "Please, correct this:";

        // Name and author must be one or more ASCII letters or digits, difficulty one or more
        // digits; "Cave 1" fails on the space. Each failing field is appended, e.g. "Please,
        // correct this:\nDifficulty\nAuthor".
        if (!Regex.IsMatch(this.chunkName, "^[a-zA-Z0-9]+$") || string.IsNullOrEmpty(this.chunkName))
        {
            textWarn += "\nChunk Name";
            hasInvalidEntries = true;
        }

        if (!Regex.IsMatch(this.difficulty, "^[0-9]+$") || string.IsNullOrEmpty(this.difficulty))
        {
            textWarn += "\nDifficulty";
            hasInvalidEntries = true;
        }

        if (!Regex.IsMatch(this.author, "^[a-zA-Z0-9]+$") || string.IsNullOrEmpty(this.author))
        {
            textWarn += "\nAuthor";
            hasInvalidEntries = true;
        }

        if(hasInvalidEntries)
            GuiManager.CallPopup("Error", textWarn, null, null);

        return hasInvalidEntries;
    }

    void endSave()
    {
        HideShowGrid();
        GuiManager.enabled = true;
        LevelEditorGlobals.HasUnsavedChanges = false;

        // Rebuilds the cached element list of the matching thumbnail from the saved objects: the
        // object name as prefab path, world position and rotation, and a scale of always one.
        foreach (ChunkThumbnail c in thumbnailPlaylist)
        {
            if (c.GUID == GUID)
            {
                c.chunk.gameElements.Clear();
                for (int i = 0; i < LevelEditorGlobals.levelData.gameElements.Count; i++)
                {
                    c.chunk.gameElements.Add(new GameElementData()
                    {
                        prefabPath = (LevelEditorGlobals.levelData.gameElements[i] as GameObject).name,
                        position = (LevelEditorGlobals.levelData.gameElements[i] as GameObject).transform.position,
                        scale = Vector3.one,
                        eulerAngles = (LevelEditorGlobals.levelData.gameElements[i] as GameObject).transform.eulerAngles
                    });
                }
            }
        }
        GuiManager.RefreshChunkThumbnails();
    }

    public void SaveBrush()
    {
        // Same GUI and grid toggle pairing as SaveChunk, undone by endSaveBrush after half a
        // second.
        GuiManager.enabled = false;
        HideShowGrid();
        XMLGenerator.GenerateBrushXML();

        Invoke("endSaveBrush", 0.5f);
    }

    void endSaveBrush()
    {
        HideShowGrid();
        GuiManager.enabled = true;
    }

    public void OpenChunk(LevelChunkData chunk)
    {
        // Clears the scene and metadata first so nothing from the previous chunk survives the
        // load.
        NewChunk();
        LevelEditorGlobals.HasUnsavedChanges = false;
        loadChunk(chunk);
    }

    private void loadChunk(LevelChunkData chunk)
    {
        RemoveAllLayers();
        // Copies each stored value into both the field and the global; timeExtender is read from
        // hasCheckpoint.
        created = LevelEditorGlobals.currentChunkCreated = chunk.creationDate;
        difficulty = LevelEditorGlobals.currentChunkDifficulty = chunk.difficultyLevel.ToString();
        GUID = LevelEditorGlobals.currentChunkGUID = chunk.guid;
        timeExtender = LevelEditorGlobals.currentChunkHasExtender = chunk.hasCheckpoint;
        author = LevelEditorGlobals.currentChunkLastAuthor = chunk.lastAuthor;
        lastEdited = LevelEditorGlobals.currentChunkLastEdited = chunk.lastEditDate;
        chunkName = LevelEditorGlobals.currentChunkName = chunk.name;
        // Matching the loaded name means a save without renaming deletes nothing.
        originalChunkName = chunkName;
        // Assigned after the last-author line, so the author field ends up showing the original
        // author while the last author only reaches the global.
        author = LevelEditorGlobals.currentChunkOriginalAuthor = chunk.originalAuthor;
        wowMoment = LevelEditorGlobals.currentChunkWow = chunk.hasWowMoment;
        GameObject.Find("RightMargin").transform.position = new Vector3(chunk.rightMargin.x, chunk.rightMargin.y, chunk.rightMargin.z);
        this.PrefabsManager.AddInSceneFromChunk(chunk);

        PrefabsManager.DeselectAll();
    }

    public void QuitLevelEditor()
    {
        Application.Quit();
    }

    public GameObject CreateLayer()
    {
        // Named from the count, e.g. with two layers the new one is "Layer 3". It is placed on the
        // current layer's position and is not selected.
        string LayerName = "Layer " + string.Format("{0}", Layers.Count + 1);
        GameObject layer = new GameObject();
        layer.name = LayerName;
        layer.transform.position = EditorObjects.transform.position;
        layer.tag = Tags.Layer;
        Layers.Add(new Layer() { Name = LayerName, Visible = true });

        LayersGameObjects.Add(layer);

        return layer;
    }

    public void RemoveLayer(Layer layer)
    {
        // Removing the selected layer first moves the selection to Layer 1 so EditorObjects never
        // points at a destroyed object.
        if (EditorObjects.name == layer.Name)
            SelectLayer(Layers[0] as Layer);

        GameObject gameObjectToRemove = null;
        // Found by name; if the names and list order ever diverge, the wrong object would be
        // removed.
        foreach (GameObject gameObject in LayersGameObjects)
            if (gameObject.name == layer.Name)
                gameObjectToRemove = gameObject;

        LayersGameObjects.Remove(gameObjectToRemove);
        // Inactive, so that no lookup of the scene's active layers hands it out before it goes at the end of the frame.
        gameObjectToRemove.SetActive(false);
        Destroy(gameObjectToRemove);

        Layers.Remove(layer);

        // Renumbers both lists to close the gap, e.g. removing Layer 2 of three turns Layer 3 into
        // Layer 2.
        for (int i = 0; i < Layers.Count; i++)
        {
            (Layers[i] as Layer).Name = "Layer " + ((i + 1).ToString());
            (LayersGameObjects[i] as GameObject).name = "Layer " + ((i + 1).ToString());
        }
    }

    public void SelectLayer(Layer layertoSelect)
    {
        foreach (Layer layer in Layers)
            layer.Selected = false;

        layertoSelect.Selected = true;
        // From the list, not by Find, which skips a hidden (inactive) layer.
        EditorObjects = LayersGameObjects[Layers.IndexOf(layertoSelect)] as GameObject;
    }

    public void HideLayer(Layer layer)
    {
        // Flips the record's flag and the active state of the same-named scene object together.
        layer.Visible = !layer.Visible;
        foreach (GameObject gameObject in LayersGameObjects)
            if (gameObject.name == layer.Name)
                gameObject.SetActive(!gameObject.activeSelf);
    }

    public void RemoveAllLayers()
    {
        // Walks down to index 1 so indices stay valid while removing and Layer 1 always survives.
        for (int i = Layers.Count - 1; i >= 1; i--)
            RemoveLayer(Layers[i] as Layer);

        SelectLayer(Layers[0] as Layer);
    }

    public void HideShowGrid()
    {
        // Toggles rather than sets; IsGridEnabled mirrors the component's state afterwards.
        GridManager.enabled = !GridManager.enabled;
        IsGridEnabled = GridManager.enabled;
    }

    #endregion Methods

    public static string[] GetLevelChunkFiles()
    {
        string[] fileNames = null;
        try
        {
            // Returns full file paths from the chunk folder.
            fileNames = Directory.GetFiles(chunksPath);
        }
        catch (Exception e)
        {
            // A missing folder is created and null is returned; any other exception also yields
            // null, so callers must handle null.
            if (e.GetType() == typeof(DirectoryNotFoundException))
            {
                Directory.CreateDirectory(chunksPath);
            }
        }
        return fileNames;
    }

    public static string[] GetBrushFiles()
    {
        string[] fileNames = null;

        try
        {
            fileNames = Directory.GetFiles(brushesPath);
        }
        catch (Exception e)
        {
            if (e.GetType() == typeof(DirectoryNotFoundException))
            {
                Directory.CreateDirectory(brushesPath);
            }
        }
        return fileNames;
    }
}
