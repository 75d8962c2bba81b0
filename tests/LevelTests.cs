/*
 * Checks chunk streaming during a run and the level editor as the host drives it. The run tests
 * read the chunk manager's private queue by reflection and compare chunk positions and element
 * parents before and after the camera passes. The generator test replays
 * ChunkGenerationByDifficulty for 200 chunks outside a run, tracking distance and the gap since
 * the last checkpoint. The editor tests switch into a fresh temporary working folder, feed mouse,
 * key, type and click lines to the host's command interpreter, and read back the files written
 * under LevelEditorData. Dispose restores the working folder and the editor's statics after every
 * test.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Levels (jobs 25 and 26): chunk streaming in a run, and the level editor driven by the host's commands.
public class LevelTests : IDisposable
{
	/// <summary>
	/// Captured at construction, before Editor() changes the working folder, so Dispose can return
	/// to it.
	/// </summary>
	readonly string home = Directory.GetCurrentDirectory();

	// The editor's statics outlive its scene: a test leaves them as a fresh game finds them.
	public void Dispose()
	{
		Commands.Run("mouse", null);
		Directory.SetCurrentDirectory(home);
		LevelEditorGlobals.IsInEditMode = LevelEditorGlobals.IsInEditor = false;
		LevelEditorGlobals.EditorMode = EditorModeEnum.None;
		LevelEditorGlobals.chunkPlaylist = null;
		LevelEditorGlobals.FreezeTime = true;
	}

	static LevelChunkController[] Chunks()
	{
		// Reflection on the private field: it depends on the name _loadedChunks and on its type
		// being Queue<LevelChunkController>.
		var queue = (Queue<LevelChunkController>)typeof(LevelChunksManager).GetField("_loadedChunks", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(LevelChunksManager.Instance);
		// The copy keeps the queue's order, so index 0 is the chunk laid first and the next one to
		// be recycled.
		return queue.ToArray();
	}

	static void Play(bool tutorialPlayed = true, bool headStart = false)
	{
		TestGame.Boot(() => { if (tutorialPlayed) TestGame.TutorialPlayed(); });
		// Set before the play message, since the run lays its first chunks after it.
		GameManager.Instance.UseHeadStart = headStart;
		TestGame.Send(Tags.GUIManager, "OnPlayButtonClicked");
		TestGame.Wait(6.5f);
	}

	[Fact]
	public void ChunksAreLaidFromPooledElementsAndRecycledAsTheCameraPasses()
	{
		Play();
		LevelChunkController[] chunks = Chunks();
		string[] files = Resources.LoadAll<TextAsset>("LevelChunks").Select(t => LevelChunkLoader.LoadLevelChunk(t).name).ToArray();
		Assert.Equal(5, chunks.Length);
		Assert.All(chunks, c => Assert.Contains(c.chunkName, files));
		// Chunks abut: each chunk's origin x equals the previous chunk's right margin x to three
		// decimals.
		for (int i = 1; i < chunks.Length; i++) Assert.Equal(chunks[i - 1].RightMargin.position.x, chunks[i].transform.position.x, 3);
		// The margin children are position markers, not pooled elements, so they are left out of
		// the element checks.
		GameObject[] elements = chunks[0].transform.Cast<Transform>().Where(t => !t.name.Contains("Margin")).Select(t => t.gameObject).ToArray();
		Assert.All(elements, e => Assert.True(e.activeInHierarchy));

		Transform player = GameManager.Instance.player.transform;
		// Puts the player 12 units past the first chunk's right edge, so the camera leaves that
		// chunk behind.
		player.position = new Vector3(chunks[0].RightMargin.position.x + 12, player.position.y, 0);
		TestGame.Wait(1);
		LevelChunkController[] now = Chunks();
		// A destroyed Unity object converts to false: the chunk's own object is gone, while its
		// elements go back under the pool manager, inactive.
		Assert.False(chunks[0]);
		Assert.All(elements, e => Assert.Same(GameElementsPoolManager.Instance.transform, e.transform.parent));
		Assert.All(elements, e => Assert.False(e.activeSelf));
		Assert.Same(chunks[1], now[0]);
		// The refilled queue keeps the chunks abutting: the new last chunk starts where the old
		// last one ended.
		Assert.Equal(chunks[4].RightMargin.position.x, now[4].transform.position.x, 3);
	}

	[Fact]
	public void GeneratorPicksByDifficultyAndKeepsACheckpointWithinReach()
	{
		TestGame.Boot(TestGame.TutorialPlayed);
		LevelChunkData[] data = Resources.LoadAll<TextAsset>("LevelChunks").Select(LevelChunkLoader.LoadLevelChunk).ToArray();
		ChunkGenerationByDifficulty generation = new ChunkGenerationByDifficulty(data);
		generation.PreGenerated();
		float distance = 0, sinceCheckpoint = 0;
		HashSet<int> seen = new HashSet<int>();
		for (int i = 0; i < 200; i++)
		{
			LevelChunkData chunk = generation.GetChunk();
			// The expected level grows with distance: at 420 units, 1 + 8 × 0.5 gives 5, and from
			// 840 units on it stays at 9; difficulty 0 chunks may come at any distance.
			int level = Mathf.Clamp((int)(1 + 8 * Mathf.Clamp01(distance / 840)), 1, 9);
			Assert.True(chunk.difficultyLevel == 0 || chunk.difficultyLevel == level, chunk.name + " at " + distance);
			seen.Add(chunk.difficultyLevel);
			distance += chunk.estimatedDistanceToCross;
			// The gap resets on a checkpoint chunk and otherwise adds the chunk's distance, and it
			// must stay below 58 units.
			sinceCheckpoint = chunk.hasCheckpoint ? 0 : sinceCheckpoint + chunk.estimatedDistanceToCross;
			Assert.True(sinceCheckpoint < 58, "no checkpoint for " + sinceCheckpoint);
		}
		// Over 200 chunks, at least the difficulties 0 through 4 must have come up.
		Assert.Superset(new HashSet<int> { 0, 1, 2, 3, 4 }, seen);
	}

	[Fact]
	public void TutorialAndHeadStartChunksComeInWhenAsked()
	{
		Play(tutorialPlayed: false);
		// Without the tutorial played, the single loaded chunk is the tutorial's.
		Assert.Equal(new[] { "Tutorial" }, Chunks().Select(c => c.chunkName));

		// A second boot in the same test, this time with the head start asked for.
		Play(headStart: true);
		LevelChunkController[] chunks = Chunks();
		Assert.Equal(6, chunks.Length);
		Assert.Equal("Head_Start", chunks[0].chunkName);
		// The head start chunk adds a sixth chunk and is 60 units wide, so the next chunk begins
		// 60 units past its origin.
		Assert.Equal(chunks[0].transform.position.x + 60, chunks[1].transform.position.x, 3);
	}

	// The editor in a fresh working folder (it keeps LevelEditorData/ there), started as `scene Level Editor` would.
	static LevelEditorManager Editor()
	{
		// Fresh storage and a unique folder, so neither saved settings nor earlier editor files
		// reach this test.
		TestGame.FreshStorage();
		string folder = Path.Combine(Path.GetTempPath(), "game-tests", "editor-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		Directory.SetCurrentDirectory(folder);
		// The brush list is filled before the scene starts.
		BrushManager.FeedBrushList();
		Game.Start("Level Editor");
		Run("wait 0.1");
		return Object.FindObjectOfType<LevelEditorManager>();
	}

	static void Run(params string[] lines) { foreach (string line in lines) Commands.Run(line, null); }

	// A click at a point of the world (the editor's camera: 48 pixels a unit, the origin at the screen's centre).
	static void At(float x, float y, string then = "tap")
	{
		// Worked example: world point (1, -0.5) becomes screen (448, 216); the invariant culture
		// keeps a dot as the decimal mark in the command.
		Run(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}", 400 + 48 * x, 240 + 48 * y), then);
	}

	static void Meta(string name)
	{
		// The same three fields that the metadata check names when it refuses a save.
		Run("type Chunk Name=" + name, "type Difficulty=2", "type Author=Me");
	}

	/// <summary>
	/// Sorted, so comparisons do not depend on the file system's order; the relative path only
	/// resolves after Editor() changed the working folder.
	/// </summary>
	static string[] Files(string what) { return Directory.GetFiles("LevelEditorData/" + what).Select(Path.GetFileName).OrderBy(f => f).ToArray(); }

	/// <summary>
	/// The selection is counted as the children under SelectedObjects.
	/// </summary>
	static int Selected(LevelEditorManager editor) { return editor.PrefabsManager.SelectedObjects.transform.childCount; }

	[Fact]
	public void EditorPlacesSelectsSavesAChunkThatPlaysInTheGame()
	{
		LevelEditorManager editor = Editor();
		Run("key Alpha3");
		At(0, 0);
		// Going by the positions saved below (0, 0.5 and 1), the 0.1 click adds no piece, leaving
		// three.
		foreach (float x in new[] { 0.1f, 0.6f, 0.9f }) At(x, 0.1f);
		Assert.Equal(3, editor.EditorObjects.transform.childCount);

		Run("key Alpha4");
		At(0, 0);
		// One click on the pieces at the origin selects all three.
		Assert.Equal(3, Selected(editor));
		Run("key Alpha1");
		At(0, 4);
		// A click away from the pieces clears the selection.
		Assert.Equal(0, Selected(editor));
		Run("key Alpha3", "key Q");
		// The piece placed at x = 3 is the fourth saved element and, per the count below, not a
		// coin.
		At(3, 0);

		Meta("Beach");
		Run("click Save", "wait 1");
		// The file name carries the editor's GUID in braces; Single requires exactly one saved
		// chunk.
		string file = Directory.GetFiles("LevelEditorData/LevelChunks", "level_chunk_Beach_{*}.xml").Single();
		LevelChunkData chunk = LevelChunkLoader.LoadLevelChunk(File.ReadAllText(file));
		Assert.Equal(2, chunk.difficultyLevel);
		Assert.Equal(new[] { 0f, 0.5f, 1f, 3f }, chunk.gameElements.Cast<GameElementData>().Select(e => e.position.x).OrderBy(x => x));
		Assert.Equal(3, chunk.gameElements.Cast<GameElementData>().Count(e => e.prefabPath == "Prefabs/Gameplay/GameElements/Collectibles/Coin_Basic"));
		// XML leaves the attributes' order free: Layer before prefabPath reads the same pieces.
		LevelChunkData swapped = LevelChunkLoader.LoadLevelChunk(Regex.Replace(File.ReadAllText(file), "(prefabPath=\"[^\"]*\") (Layer=\"1\")", "$2 $1"));
		Assert.Equal(chunk.gameElements.Cast<GameElementData>().Select(e => e.prefabPath), swapped.gameElements.Cast<GameElementData>().Select(e => e.prefabPath));

		// The saved chunk is taken into play, so every chunk the run lays must be this one.
		Run("click +", "click Play", "wait 6");
		Assert.Equal("Home", TestGame.CurrentScreen());
		LevelChunkController[] chunks = Chunks();
		Assert.All(chunks, c => Assert.Equal("Beach", c.chunkName));
		Assert.Equal(3, chunks[0].GetComponentsInChildren<BasicCoinController>().Length);
		// The power-up that the pool put away as it was made stays in the chunk.
		Assert.Single(chunks[0].GetComponentsInChildren<PowerUpBaseController>());
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void SaveRefusesBadMetadataAndARenameReplacesTheOldFiles()
	{
		LevelEditorManager editor = Editor();
		// The name has a space and a '!', and Difficulty and Author are still empty, so all three
		// fields are listed.
		Run("type Chunk Name=Bad name!", "click Save");
		// The popup is read from a private field of the GUI manager by reflection.
		Popup popup = (Popup)typeof(LevelEditorGUIManager).GetField("popup", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor.GuiManager);
		Assert.True(popup.enabled);
		Assert.Equal("Please, correct this:\nChunk Name\nDifficulty\nAuthor", popup.Message);
		// A refused save writes nothing.
		Assert.Empty(Files("LevelChunks"));

		Run("click Ok");
		Meta("Beach");
		// Saved as Beach, reopened, renamed to Bay and saved again.
		Run("click Save", "wait 1", "click Open", "type Chunk Name=Bay", "click Save", "wait 1");
		// Only the Bay image and XML under the same GUID remain: the rename removed the Beach
		// files.
		Assert.Equal(new[] { "level_chunk_Bay_{" + editor.GUID + "}.png", "level_chunk_Bay_{" + editor.GUID + "}.xml" }, Files("LevelChunks"));
	}

	[Fact]
	public void LayersBrushesAndTheClipboardKeepTheirPieces()
	{
		LevelEditorManager editor = Editor();
		Run("key Alpha3");
		At(0, 0);
		// A second click on the same spot adds no piece, as the count of two below shows.
		At(0, 0);
		At(2, 0);
		Run("key Alpha1");
		// A drag from (-1, -1) to (3, 1) boxes both pieces.
		At(-1, -1, "hold");
		At(3, 1, "release");
		Assert.Equal(2, Selected(editor));
		Run("key RightArrow");
		// The leftmost piece started at x = 0, so one arrow key frame leaves it at
		// Commands.FrameTime, checked to four decimals.
		Assert.Equal(Commands.FrameTime, editor.PrefabsManager.GetSelectedObjects().Min(o => o.transform.position.x), 4);
		// Copy and paste leave two selected and still two in the layer; a cut then empties the
		// selection.
		Run("key LeftControl+C", "key LeftControl+V");
		Assert.Equal(2, Selected(editor));
		Assert.Equal(2, editor.EditorObjects.transform.childCount);
		Run("key LeftControl+X");
		Assert.Equal(0, Selected(editor));
		// Pasting then deleting removes what was pasted, while the layer keeps its two pieces.
		Run("key LeftControl+V", "key Delete");
		Assert.Equal(0, Selected(editor));
		Assert.Equal(2, editor.EditorObjects.transform.childCount);

		// The brush saves the two pieces as the single brush in the list.
		Run("key B", "click Save Brush", "wait 1.5");
		Assert.Equal(2, BrushManager.BrushList.Single().elementDataList.Count);
		// A new layer is selected and the brush is picked, which puts its two pieces into the
		// selection.
		Run("click Add Layer", "click Layer 2/Select", "click Brushes");
		Assert.Equal(2, Selected(editor));
		// The click places the brush's pieces into Layer 2, which is now the layer being edited.
		At(0, 4);
		Assert.Equal("Layer 2", editor.EditorObjects.name);
		Assert.Equal(2, editor.EditorObjects.transform.childCount);

		Meta("Layered");
		Run("click Save", "wait 1", "click Open");
		// Reopening the saved chunk rebuilds both layers, each with its two pieces.
		Assert.Equal(new[] { 2, 2 }, new[] { "Layer 1", "Layer 2" }.Select(n => GameObject.Find(n).transform.childCount));

		// A hidden layer can still be picked, and opening a chunk resets the layers while the first is hidden; its pieces are saved.
		Run("click Eye", "click Layer 1/Select", "click Open");
		Assert.Equal(2, editor.Layers.Count);
		Assert.Equal("Layer 1", editor.EditorObjects.name);
		Assert.Equal(2, editor.EditorObjects.transform.childCount);
		Run("click Save", "wait 1");
		// One XML file holds the pieces of both layers: 2 + 2.
		Assert.Equal(4, LevelChunkLoader.LoadLevelChunk(File.ReadAllText(Directory.GetFiles("LevelEditorData/LevelChunks", "*.xml").Single())).gameElements.Count);
	}
}
