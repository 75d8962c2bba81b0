/*
 * Builds the scrolling level out of chunks laid end to end, each a LevelChunkController object
 * filled with pooled game elements and given left and right margin markers from chunk data parsed
 * from text assets under Resources. A chunk generation strategy (by difficulty, from a playlist,
 * tutorial or head start) picks the data for each new chunk, and the active one is ticked every
 * 0.8 seconds. Loaded chunks sit in a first-in, first-out queue. Each LateUpdate, once the oldest
 * chunk's right margin has left the camera on the left, that chunk's elements go back to the pool,
 * it is destroyed, and one new chunk is appended after the newest chunk's right margin. No chunks
 * exist until one of the Start methods or the head-start method builds them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LevelChunksManager : MonoBehaviour
{
    /// <summary>
    /// Paused only stops LateUpdate from recycling and appending chunks; the timed UpdateChunkData
    /// tick keeps running.
    /// </summary>
    public enum GeneratorState 
	{
		Running,
		Paused,
	};
	
    private static LevelChunksManager _instance = null;
    public static LevelChunksManager Instance { get { return _instance; } }

    /// <summary>
    /// The front is the oldest, leftmost chunk; the back is the rightmost chunk, whose right margin
    /// is where the next chunk is placed.
    /// </summary>
    private Queue<LevelChunkController> _loadedChunks = new Queue<LevelChunkController>();

	/// <summary>
	/// Number of chunks laid down when a level starts. Afterwards the count holds steady, because
	/// LateUpdate replaces each recycled chunk with exactly one new chunk.
	/// </summary>
	public int MaxChunksLoaded { get; set; }
    public GeneratorState State { get; set; }

	private TextAsset[] _levelChunksDataFiles;
    /// <summary>
    /// Holds whichever data set was loaded or assigned last; CreateLevelChunks reads only its
    /// length, as an emptiness check.
    /// </summary>
    private LevelChunkData[] _levelChunksData;
    private GameObject _levelChunkControllerPrefab;
	private Dictionary<string, int> _poolsSizes;

    /// <summary>
    /// The strategy that CreateLevelChunks and the timed tick use; mainChunkGeneration is kept
    /// apart so head start and random play can switch back to it.
    /// </summary>
    private ChunkGenerationMethod chunkGeneration;
    private ChunkGenerationMethod mainChunkGeneration;
    private ChunkGenerationMethod headStartGeneration;

    private Transform _player;



    void Awake()
    {
        _instance = this;
        _levelChunkControllerPrefab = 
            Resources.Load("Prefabs/Gameplay/LevelChunkGeneration/LevelChunkController") as GameObject;
        MaxChunksLoaded = 5;

        State = GeneratorState.Paused;

        // First tick after 2 seconds, then every 0.8 seconds, whatever State is.
        InvokeRepeating("UpdateChunkData", 2, 0.8f);

        // LoadLevelData caches parsed data per folder, so Restart's later request for LevelChunks
        // reuses these arrays.
        mainChunkGeneration = new ChunkGenerationByDifficulty(LoadLevelData("LevelChunks"));
        mainChunkGeneration.PreGenerated();
    }

    /// <summary>
    /// Maps each Resources folder of element prefabs to the pool size made for every prefab found
    /// in it; for example, each prefab under Collectibles gets a pool of 300.
    /// </summary>
    private Dictionary<string, int> _prefabPaths = new Dictionary<string, int>
    {
        {"Prefabs/Gameplay/GameElements/Collectibles", 300},
        {"Prefabs/Gameplay/GameElements/PowerUps", 10},
        {"Prefabs/Gameplay/GameElements/Obstacles/Boxes", 80},
        {"Prefabs/Gameplay/GameElements/Obstacles/Isles", 50},
        {"Prefabs/Gameplay/GameElements/Obstacles/Platforms", 50},
        {"Prefabs/Gameplay/GameElements/Obstacles/Ramps", 10},
        {"Prefabs/Gameplay/GameElements/Obstacles/Bonus", 10},
        {"Prefabs/Gameplay/GameElements/Obstacles/Bombs", 20},
        {"Prefabs/Gameplay/GameElements/Obstacles/Poles", 20},
        {"Prefabs/Gameplay/GameElements/Decorative", 30},
    };

    void Start()
    {
        _player = GameManager.Instance.GetPlayer().transform;
    }

    public void PreloadGameElements()
    {
        string[] paths = new string[_prefabPaths.Keys.Count];
        _prefabPaths.Keys.CopyTo(paths, 0);
        for (int i = 0; i < paths.Length; i++)
        {
            GameObject[] prefabs = Resources.LoadAll<GameObject>(paths[i]);
            for (int j = 0; j < prefabs.Length; j++)
            {
                // One pool per prefab, so a folder holding 4 prefabs at size 80 yields 4 pools of
                // 80.
                GameElementsPoolManager.Instance.CreatePool(prefabs[j], _prefabPaths[paths[i]]);
            }
        }
    }

    /// <summary>
    /// Reuses the difficulty generator built in Awake or the last Restart, so its state carries on
    /// until Restart replaces it.
    /// </summary>
    public void StartGeneratingRandomly()
    {
        State = GeneratorState.Running;

        chunkGeneration = mainChunkGeneration;

        StartLevel();
    }

    public void StartGeneratingFromPlaylist(LevelChunkData[] playlistData)
    {
        State = GeneratorState.Running;

        // Assigning the field also makes CreateLevelChunks' emptiness check look at the playlist.
        _levelChunksData = playlistData;
        chunkGeneration = new ChunkGenerationFromPlaylist(_levelChunksData);
        StartLevel();
    }
	
	public void StartGeneratingTutorial()
    {
        State = GeneratorState.Running;
        
        // StartLevel lays down a single chunk when GameManager.IsOnTutorial is true.
        chunkGeneration = new TutorialChunkGeneration(LoadLevelData("Tutorial"));
        StartLevel();
    }

    public void RemoveTutorialChunk()
    {
        // Destroys the oldest chunk outright with its children; Dequeue throws
        // InvalidOperationException if no chunk is loaded.
        LevelChunkController chunkRemoved = _loadedChunks.Dequeue();
        Destroy(chunkRemoved.gameObject);
    }

    public void Restart()
    {
        RemoveChunks();

        mainChunkGeneration = new ChunkGenerationByDifficulty(LoadLevelData("LevelChunks"));
        mainChunkGeneration.PreGenerated();

        // With no generator set, the timed tick does nothing until a Start method picks one again.
        chunkGeneration = null;
    }

    public void RemoveChunks()//clear all the existing chunks
    {
        while (_loadedChunks.Count > 0)
        {
            LevelChunkController chunkRemoved = _loadedChunks.Dequeue();
            // Backwards: pooling takes each child out of the chunk, and a forward walk would skip every other one.
            for (int i = chunkRemoved.transform.childCount - 1; i >= 0; i--)
            {
                Transform children = chunkRemoved.transform.GetChild(i);
                // Margin markers are plain objects made in CreateLevelChunks rather than pool
                // members, so they are left to be destroyed with the chunk.
                if (!children.gameObject.name.Contains("Margin"))
                {
                    GameElementsPoolManager.Instance.PoolObject(children.gameObject, true);
                }
            }

            Destroy(chunkRemoved.gameObject);
        }
    }

    public void RemoveChunksAndAddHeadStart()
    {
        RemoveChunks();
        // One chunk is built from HeadStart data at the manager's own position, then the main
        // generator takes over.
        chunkGeneration = new RandomChunkGeneration(LoadLevelData("HeadStart"));
        CreateLevelChunks(1, transform);

        EventTracker.Instance.SetEvent("HeadStartUsed", 1);

        chunkGeneration = mainChunkGeneration;
        // After RemoveChunks the front of the queue is the head-start chunk just built, so the
        // main chunks start at its right margin; the queue then holds MaxChunksLoaded + 1 chunks,
        // for example 6 with the default of 5.
        CreateLevelChunks(MaxChunksLoaded, _loadedChunks.Peek().RightMargin.transform);
    }

    private Dictionary<string, LevelChunkData[]> loadedChunkData = new Dictionary<string, LevelChunkData[]>();

    #region LoadData

    private LevelChunkData[] LoadLevelData(string folder)
    {
        // Each folder is read and parsed once; later calls return the same cached array.
        if (loadedChunkData.ContainsKey(folder))
            return loadedChunkData[folder];

        _levelChunksDataFiles = Resources.LoadAll<TextAsset>(folder);
        // If the folder has no text assets, the value cached and returned is null rather than an
        // empty array.
        _levelChunksData = _levelChunksDataFiles.Length > 0 ? new LevelChunkData[_levelChunksDataFiles.Length] : null;
        for (int i = 0; i < _levelChunksDataFiles.Length; i++)
        {
            _levelChunksData[i] = LevelChunkLoader.LoadLevelChunk(_levelChunksDataFiles[i]);
        }
        loadedChunkData[folder] = _levelChunksData;

        return _levelChunksData;
    }

    private void LoadLevelData(LevelChunkData[] playlistData)
    {
        _levelChunksData = playlistData;
    }

    #endregion LoadData

    #region StartLevel

    private void StartLevel()
    {
        // Viewport x 1.5 is half a screen width past the right edge, so the first chunk starts off
        // screen; for a camera 20 units wide centred on x = 0, this gives x = 20.
        var rightWorldPos = Camera.main.ViewportToWorldPoint(new Vector3(1.5f, 0.0f, 0));
        var rightMarginX = rightWorldPos.x;

        GameUtil.Log("Start level on position: " + rightMarginX);

        // The manager's own position is the pivot for the first chunk.
        transform.position = rightMarginX * Vector3.right;

        if (!GameManager.IsOnTutorial)
            CreateLevelChunks(MaxChunksLoaded, transform);
        else
            CreateLevelChunks(1, transform);
    }

    #endregion StartLevel

    #region CreateLevelChunks

    private void CreateLevelChunks(int count, Transform pivot)
    {
        if (_levelChunksData.Length == 0)
            return;

        // Variable to store the start point for the next chunk
        Transform currentPivot = pivot;

        for (int i = 0; i < count; i++)
        {
            // Each chunk is made unparented at the origin, then moved to the pivot's x with y and
            // z set to 0, and put under the manager.
            GameObject chunk = SelveFenUtils.InstantiatePrefab(_levelChunkControllerPrefab, Vector3.zero, null);

            // The generator decides which data this chunk uses; the order of GetChunk calls is the
            // order of chunks in the level.
            LevelChunkData chunkData = chunkGeneration.GetChunk();

            //pivot position
            chunk.transform.position = new Vector3(currentPivot.position.x, 0, 0);
            chunk.transform.parent = transform;

            //get all elements
            LevelChunkLoader.GetElementsFromPool(chunkData.gameElements, chunk.transform);

            //create margins based on its data
            GameObject leftMargin = new GameObject();
            GameObject rightMargin = new GameObject();

            leftMargin.name = "LeftMargin";
            leftMargin.transform.parent = chunk.transform;
            // Margins are offsets from the pivot, so data with a right margin at x = 30, built at
            // pivot x = 20, ends at x = 50, where the next chunk begins.
            leftMargin.transform.position = chunkData.leftMargin + currentPivot.position;

            rightMargin.name = "RightMargin";
            rightMargin.transform.parent = chunk.transform;
            rightMargin.transform.position = chunkData.rightMargin + currentPivot.position;

            // Save chunk metadata
            LevelChunkController levelChunkController = chunk.GetComponent<LevelChunkController>();
            levelChunkController.chunkName = chunkData.name;
            levelChunkController.chunkGUID = chunkData.guid;
            levelChunkController.LeftMargin = leftMargin.transform;
            levelChunkController.RightMargin = rightMargin.transform;

            // Add the levelChunkController to the chunk queue
            _loadedChunks.Enqueue(levelChunkController);

            // Chaining each chunk's right margin as the next pivot keeps the chunks touching with
            // no gaps.
            currentPivot = levelChunkController.RightMargin;
        }
    }
    #endregion CreatingLevelChunks

    #region UpdateLevelChunks

    void LateUpdate()
    {
        if (_loadedChunks.Count == 0 || State == GeneratorState.Paused)
            return;

        LevelChunkController actualChunk = _loadedChunks.Peek();

        // Viewport x below 0 means the right margin, and so the whole chunk, is left of the
        // camera's view.
        Vector3 point = Camera.main.WorldToViewportPoint(actualChunk.RightMargin.position);

        if (point.x < 0)
        {
            actualChunk = _loadedChunks.Dequeue();

            // Walked backwards for the same reason as in RemoveChunks.
            for (int i = actualChunk.transform.childCount - 1; i >= 0; i--)
            {
                Transform child = actualChunk.transform.GetChild(i);
                if (!child.gameObject.name.Contains("Margin"))
                {
                    GameElementsPoolManager.Instance.PoolObject(child.gameObject, true);
                }
            }

            Destroy(actualChunk.gameObject);

            // ToArray lists from front to back, so the last entry is the newest, rightmost chunk.
            LevelChunkController[] list = _loadedChunks.ToArray();
            CreateLevelChunks(1, list[list.Length - 1].RightMargin);
        }
    }

    #endregion UpdateLevelChunks

    #region UpdateChunkData

    private void UpdateChunkData()
    {
        // Restart clears the generator, so nothing is ticked between a restart and the next Start
        // call.
        if (chunkGeneration != null)
            chunkGeneration.LateUpdate();
    }

    #endregion UpdateChunkData
}
