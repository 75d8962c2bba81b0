/*
 * Draws the level editor's immediate-mode GUI and sends each click on to LevelEditorManager. Every
 * OnGUI pass draws the New/Save/Exit buttons, the mode toolbar, an optional popup and five windows
 * whose rects and collapsed flags live in fields. The chunk playlist is carried between scenes
 * through the static LevelEditorGlobals. PlayPlaylist copies the manager's thumbnail playlist into
 * LevelEditorGlobals.chunkPlaylist before loading another scene. Awake later rebuilds the
 * thumbnail playlist from that list by GUID. Chunk thumbnails come from .xml chunk files read from
 * disk, each paired with a .png image of the same base name.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using UnityEngine;
using System.Linq;

public class LevelEditorGUIManager : MonoBehaviour {
	
	// References
	private LevelEditorManager levelEditorManager;
	
	// Retained state.
	
	// Metadata
	private Rect metaWindowRect;
	/// <summary>
	/// Each window keeps a Rect and a collapsed flag; collapsing cuts the rect width to 20, and
	/// expanding sets it back to the window's full width.
	/// </summary>
	private bool metaWindowCollapsed;
	
	// Chunk Playlist
	private Rect chunkPlaylistWindowRect;
	private bool chunkPlaylistWindowCollapsed;
	
	// Brushes
	private Rect brushWindowRect;
	private bool brushWindowCollapsed;

	// Layers
	private Rect layerWindowRect;
	private bool layerWindowCollapsed;
	
	// Settings
	private Rect settingsWindowRect;
	private bool settingsWindowCollapsed;
	public Rect toolbarRect;
	
	// Scrolls
	private Vector2 chunksScrollPosition;
	private Vector2 playlistScrollPosition;
	private Vector2 brushScrollPosition;
	private Vector2 layerScrollPosition;
	private Vector2 settingsResScrollPosition;
	
	// Resolution setter
	private string resWidth = string.Empty;
	/// <summary>
	/// Raw text of the custom resolution fields, kept between frames because an IMGUI text field
	/// returns its edited text on each call.
	/// </summary>
	private string resHeight = string.Empty;

	// GUI Styles
	private GUIStyle thumbStyle;
	
	/// <summary>
	/// ChunkThumbnail entries for the chunk files on disk, rebuilt by RefreshChunkThumbnails and
	/// drawn as the Collection list.
	/// </summary>
	private ArrayList thumbnailList = new ArrayList();

	// Popup
	private Popup popup;

	// Textures
	public Texture2D[] toolbarTextures;
	public Texture lockIcon;
	public Texture eyeIcon;
	public ArrayList collectibleTextures;
	public ArrayList obstacleTextures;
	
	/// <summary>
	/// True while any named control has keyboard focus, as recomputed at the start of each OnGUI
	/// pass.
	/// </summary>
	public bool guiEventOn = false;
	
	/// <summary>
	/// Given a background texture in Start, so the row of a selected layer draws with a different
	/// background from unselected rows.
	/// </summary>
	private GUIStyle layerStyleSelected;
	
	void Awake() {
		levelEditorManager = UnityEngine.Object.FindObjectOfType<LevelEditorManager>();
		
		popup = new Popup();
		popup.enabled = false;
		
		brushWindowCollapsed = true;
		
		RefreshChunkThumbnails();
		// Rebuilds the manager's playlist from the global one, as saved by PlayPlaylist, keeping
		// the global order; a chunk matches every thumbnail with its GUID.
		if (LevelEditorGlobals.chunkPlaylist != null && LevelEditorGlobals.chunkPlaylist.Count > 0 ) {
			foreach (LevelChunkData chunk in LevelEditorGlobals.chunkPlaylist) {
				foreach (ChunkThumbnail thumb in thumbnailList) {
					if (thumb.GUID == chunk.guid) {
						levelEditorManager.thumbnailPlaylist.Add(thumb);
					}
				}
			}
		}
	}
	
	// Use this for initialization
	void Start() {
		// GUI
		metaWindowRect = new Rect( 5, 65, 400, 200 );
		// The chunk playlist window is placed 10 pixels below the metadata window: 65 + 200 + 10
		// gives y = 275.
		metaWindowCollapsed = false;
		
		chunkPlaylistWindowRect = new Rect( 5, metaWindowRect.height + metaWindowRect.y + 10, 400, 400 );
		chunkPlaylistWindowCollapsed = false;
		
		brushWindowRect = new Rect(270, 65, 400, 180);
		
		layerWindowRect = new Rect(Screen.width - 305, 65, 300, 250);
		
		// Stacked under the layer window in the same way: 65 + 250 + 10 gives y = 325, the same y
		// its expand button restores.
		settingsWindowRect = new Rect(Screen.width - 305, layerWindowRect.height + layerWindowRect.y + 10, 300, 300);
		settingsWindowCollapsed = false;
		
		// PlayPlaylist clears this list without a null check, so it is created here if no earlier
		// scene has set it.
		if (LevelEditorGlobals.chunkPlaylist == null) {
			LevelEditorGlobals.chunkPlaylist = new List<LevelChunkData>();
		}
		
		// Styles
		thumbStyle = new GUIStyle();
		
		layerStyleSelected = new GUIStyle();
		Texture2D myTexture = new Texture2D(1, 1);
		layerStyleSelected.normal.background = myTexture;
		
		// The toolbar is 50 pixels wide per texture; four textures give a width of 200.
		toolbarRect = new Rect(170, 5,  toolbarTextures.Length*50, 50);
	}
	
	// Update is called once per frame
	void Update() {
		
		// Builds the texture lists once, on the first frame, from prefab names. A prefab whose
		// name holds both words goes into both lists. Each matching prefab needs at least one
		// SpriteRenderer, active or not, because the first one is indexed directly.
		if (collectibleTextures == null ) {
			collectibleTextures = new ArrayList();
			obstacleTextures = new ArrayList();
			foreach (GameObject prefab in levelEditorManager.PrefabsManager.prefabsArray) { 
				
				if (prefab.name.Contains("Collectibles") ) {
					collectibleTextures.Add( prefab.GetComponentsInChildren<SpriteRenderer>(true)[0].sprite.texture );
				}
				
				if (prefab.name.Contains("Obstacles") ) {
					obstacleTextures.Add( prefab.GetComponentsInChildren<SpriteRenderer>(true)[0].sprite.texture );
				}
			}
			
		}
	}
	
	void OnGUI() {
		
		// Only controls named by SetNextControlName count here: Toolbar, Name, Difficulty and
		// Author.
		if (string.IsNullOrEmpty(GUI.GetNameOfFocusedControl())) {
			guiEventOn = false;
		} else
		{
			guiEventOn = true;
		}
			
		// Popup rendered
		if (popup.enabled) {
			// Window id 10 is kept apart from the ids 0 to 4 used below. The box is centred: at
			// 1024x768 it sits at (412, 334), 200 by 120.
			GUI.Window(10, new Rect(Screen.width/2 - 100, Screen.height/2 - 50, 200, 120), popUpManager, popup.Title);	
		}
		
		// Top-left button
		if (GUI.Button(new Rect(5, 5, 50, 50), "New")) {
			newButtonPressed();
		}
		
		if (GUI.Button(new Rect(60, 5, 50, 50), "Save")) {
			levelEditorManager.SaveChunk();
		}
		
		// Top right button
		if (GUI.Button(new Rect (Screen.width - 55, 5, 50, 50), "Exit")) {
			levelEditorManager.QuitLevelEditor();
		}
		
		GUI.SetNextControlName("Toolbar");
		// The selected toolbar index is cast straight to EditorModeEnum, so the order of
		// toolbarTextures must match the numeric order of the enum values.
		LevelEditorGlobals.EditorMode = (EditorModeEnum) GUI.Toolbar(toolbarRect, (int)LevelEditorGlobals.EditorMode, toolbarTextures);

		// Window functions
		if (!brushWindowCollapsed) {
			// The brush window is drawn only while open, and its returned rect is not stored, so
			// it always reopens at brushWindowRect.
			GUI.Window(0, brushWindowRect, brushWindowManager, "Brushes");
		}
		
		metaWindowRect = GUI.Window(1, metaWindowRect, metaWindowManager, "Metadata");
		
		chunkPlaylistWindowRect = GUI.Window(2, chunkPlaylistWindowRect, chunkPlaylistManager, "Chunk Playlist");
				
		layerWindowRect = GUI.Window(3, layerWindowRect, layerWindoManager, "Layers");
		
		settingsWindowRect = GUI.Window(4, settingsWindowRect, settingsWindowManager, "Settings");
	
	}
	
	void popUpManager(int windowID ) {
		GUILayout.BeginVertical();
		
		GUILayout.Label( popup.Message );
		
		GUILayout.BeginHorizontal();
		
		// With no callbacks the popup acts as a plain message box with a single Ok button.
		if (popup.yesCallback == null && popup.noCallback == null) {
			if (GUILayout.Button("Ok")) {
				popup.enabled = false;
			}	
		} else {
			if (GUILayout.Button("Yes")) {
				// The popup is disabled before its callback runs, so a callback that calls
				// CallPopup opens a new popup that stays visible.
				popup.enabled = false;
				if (popup.yesCallback != null) { popup.yesCallback(); }
			}
			
			if (GUILayout.Button("No")) {
				popup.enabled = false;
				if (popup.noCallback != null) { popup.noCallback(); }
			}
		}
		
		
		GUILayout.EndHorizontal();
		
		GUILayout.EndVertical();
	}
	
	void metaWindowManager( int windowID ) {

		// The button sits at the window's right edge. With the width cut to 20 it lands at x 0, so
		// it stays on screen while collapsed.
		if (GUI.Button(new Rect(metaWindowRect.width-20, 0, 20, 20), metaWindowCollapsed ? ">":"<")) {
			metaWindowCollapsed = !metaWindowCollapsed;
			
			if (metaWindowCollapsed == true) {
				metaWindowRect = new Rect(metaWindowRect.x, metaWindowRect.y, 20, metaWindowRect.height);
			} else {
				metaWindowRect = new Rect(metaWindowRect.x, metaWindowRect.y, 400, metaWindowRect.height);
			}
		}
			
		if (!metaWindowCollapsed) {
		
			GUILayout.BeginVertical();
		
			GUILayout.BeginHorizontal();
			GUILayout.Label( "GUID: " + levelEditorManager.GUID );
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.Label( "Created On: " + levelEditorManager.created.ToLongDateString());
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.Label( "Last Edited: " + levelEditorManager.lastEdited.ToLongDateString());
			GUILayout.EndHorizontal();
	
			GUI.SetNextControlName("Name");
			GUILayout.BeginHorizontal();
			GUILayout.Label( "Chunk Name" );
			// The text fields cap their input at 25 characters for the name, 3 for difficulty and
			// 13 for the author. Difficulty is stored as text, not a number.
			levelEditorManager.chunkName = GUILayout.TextField(levelEditorManager.chunkName, 25);
			GUILayout.EndHorizontal();
			
			GUI.SetNextControlName("Difficulty");
			GUILayout.BeginHorizontal();
			GUILayout.Label( "Difficulty" );
			levelEditorManager.difficulty = GUILayout.TextField(levelEditorManager.difficulty, 3);
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.Label ("Wow Moment?");
			levelEditorManager.wowMoment = GUILayout.Toggle(levelEditorManager.wowMoment, "");
			GUILayout.Label ("Time Extender?");
			levelEditorManager.timeExtender = GUILayout.Toggle(levelEditorManager.timeExtender, "");
			GUILayout.EndHorizontal();
			
			GUI.SetNextControlName("Author");
			GUILayout.BeginHorizontal();
			GUILayout.Label( "Author" );
			levelEditorManager.author = GUILayout.TextField(levelEditorManager.author, 13);
			GUILayout.EndHorizontal();

			GUILayout.EndVertical();
		}
	}
	
	void brushWindowManager( int windowID ) {
		
		GUILayout.BeginVertical();
		
		if (GUILayout.Button("Save Brush") ) {
			levelEditorManager.SaveBrush();
			// Invoke looks the method up by its name string, so renaming FeedBrushList would
			// silently stop this one-second delayed reload of the brush list.
			Invoke ("FeedBrushList", 1);
		}
		
		GUILayout.EndVertical();
		
		GUILayout.BeginVertical();
		
		// The horizontal scrollbar is always shown and the vertical one only when needed, since
		// brushes are laid out in a single row.
		brushScrollPosition = GUILayout.BeginScrollView(brushScrollPosition, true, false, GUILayout.Height(125));
		
		if (BrushManager.BrushList.Count > 0 ){	
			
			GUILayout.BeginHorizontal();
			
			foreach (Brush brush in BrushManager.BrushList) {
				
				if (GUILayout.Button(brush.thumb, GUILayout.Height(100), GUILayout.Width(100))) {
						// Picking a brush leaves no editor mode active and clears the current
						// selection. It closes the brush window through the toggle, then adds each
						// of the brush's elements to the scene and selects it.
						LevelEditorGlobals.EditorMode = EditorModeEnum.None;
					levelEditorManager.PrefabsManager.DeselectAll();
					ShowHideBrushWindow();
					
					foreach (GameElementData data in brush.elementDataList) {
						// Create a new game element
						levelEditorManager.PrefabsManager.SelectPrefab(levelEditorManager.PrefabsManager.AddInSceneFromGameElementData(data), true);
					}
				}
				
			}
			
			GUILayout.EndHorizontal();
		
		}
		
		GUILayout.EndScrollView();	
		
		GUILayout.EndVertical();
	}
	
	void FeedBrushList() {
		BrushManager.FeedBrushList();
	}
					
	void chunkPlaylistManager( int windowID ) {
		
		// Collapse button
		if (GUI.Button(new Rect(chunkPlaylistWindowRect.width-20, 0, 20, 20), chunkPlaylistWindowCollapsed ? ">":"<")) {
			chunkPlaylistWindowCollapsed = !chunkPlaylistWindowCollapsed;
			
			if (chunkPlaylistWindowCollapsed == true) {
				chunkPlaylistWindowRect = new Rect(chunkPlaylistWindowRect.x, chunkPlaylistWindowRect.y, 20, chunkPlaylistWindowRect.height);
			} else {
				chunkPlaylistWindowRect = new Rect(chunkPlaylistWindowRect.x, chunkPlaylistWindowRect.y, 400, chunkPlaylistWindowRect.height);
			}
		}
			
		if (!chunkPlaylistWindowCollapsed) {
		
			GUILayout.BeginVertical();
			
			// Chunk Playlist
			GUILayout.Label("Playlist");
			
			playlistScrollPosition = GUILayout.BeginScrollView(playlistScrollPosition, GUILayout.Height(110));
			
			GUILayout.BeginHorizontal();
				
			// Clicks are only recorded inside the loop and applied after it, so the playlist does
			// not change while it is being iterated and drawn.
			ChunkThumbnail dirtyThumb = new ChunkThumbnail();
			int switchchunkmin1 = -1;
			for (int i = 0; i < levelEditorManager.thumbnailPlaylist.Count; i++) {
				
				GUILayout.BeginHorizontal();
				
				GUILayout.Label((levelEditorManager.thumbnailPlaylist[i] as ChunkThumbnail).image);
				
				GUILayout.BeginVertical();
				
				if (GUILayout.Button("x", GUILayout.Width(30), GUILayout.Height(30))) {
					dirtyThumb = levelEditorManager.thumbnailPlaylist[i] as ChunkThumbnail;
				}
				
				if (GUILayout.Button("<", GUILayout.Width(30), GUILayout.Height(30))) {
					// "<" moves an entry one place to the left. With [A, B, C], clicking it on C
					// (i = 2) swaps indices 1 and 2, giving [A, C, B]. On index 0 it does nothing.
					switchchunkmin1 = i;
				}
				
				GUILayout.EndVertical();
				
				GUILayout.EndHorizontal();	
			}
			
			GUILayout.EndHorizontal();
			
			GUILayout.EndScrollView();
			
			if (dirtyThumb != null) {
				// The thumbnail is removed by reference. Because "+" can add the same thumbnail
				// more than once, one press removes one such entry.
				levelEditorManager.thumbnailPlaylist.Remove(dirtyThumb);
			}
			
			if (switchchunkmin1 != -1 && switchchunkmin1 != 0) {
				ChunkThumbnail tmp = levelEditorManager.thumbnailPlaylist[switchchunkmin1 - 1]  as ChunkThumbnail;
				levelEditorManager.thumbnailPlaylist[switchchunkmin1 - 1] = levelEditorManager.thumbnailPlaylist[switchchunkmin1];
				levelEditorManager.thumbnailPlaylist[switchchunkmin1] = tmp ;
			}
		
			// Display the collection of chunks as thumbnails
			GUILayout.BeginHorizontal();
			
			GUILayout.Label("Collection");
			
			if (GUILayout.Button("Play")){
				PlayPlaylist();
			}
			
			if (GUILayout.Button("Refresh")) {
				RefreshChunkThumbnails();
			}
			
			GUILayout.EndHorizontal();
			
			chunksScrollPosition = GUILayout.BeginScrollView(chunksScrollPosition);
		
			
			
			for (int i = 0; i < thumbnailList.Count; i++ ){
				ChunkThumbnail thumb = thumbnailList[i] as ChunkThumbnail;
				// White text for the chunk name and edit date labels, reapplied on each entry.
				thumbStyle.normal.textColor = Color.white;
				
				GUILayout.BeginHorizontal();
			
				GUILayout.Label(thumb.image);
				
				GUILayout.BeginVertical();
				
				if (GUILayout.Button("+")){
					// Appends to the end of the playlist without checking for duplicates.
					thumbButtonClicked(thumb);
				}
				
				if (GUILayout.Button("Open")) {
					openButtonPressed(thumb);
				}
				
				
				GUILayout.EndVertical();
				
				GUILayout.BeginVertical();
				
				GUILayout.Label( thumb.chunkName, thumbStyle );
				GUILayout.Label( "Edited on: " + thumb.lastEdit.ToShortDateString(), thumbStyle);

				GUILayout.EndVertical();
				
				GUILayout.EndHorizontal();
			}
				
			GUILayout.EndScrollView();
			
			GUILayout.EndVertical();
		}
	}
	
	void layerWindoManager( int windowID ) {
		
		// Collapse button
		if (GUI.Button(new Rect(0, 0, 20, 20), layerWindowCollapsed ? "<":">")) {
			layerWindowCollapsed = !layerWindowCollapsed;
			
			if (layerWindowCollapsed == true) {
				// Collapsed, the window becomes a 20-pixel strip 5 pixels from the right edge of
				// the screen. Expanding puts it back at its Start size and place, whatever was
				// dragged before.
				layerWindowRect = new Rect(Screen.width-25, layerWindowRect.y, 20, layerWindowRect.height);
			} else {
				layerWindowRect = new Rect(Screen.width - 305, 65, 300, 250);
			}
				
		}
		
		Layer layerToDelete = null;
		
		if (!layerWindowCollapsed) {
			GUILayout.BeginVertical();
		
			layerScrollPosition = GUILayout.BeginScrollView(layerScrollPosition, GUILayout.Height(190));
			
			GUILayout.BeginVertical();
		
			foreach (Layer layer in levelEditorManager.Layers) {
				
				if (layer.Selected) {
					GUILayout.BeginHorizontal(layerStyleSelected);
				} else {
					GUILayout.BeginHorizontal();		
				}
				
				GUILayout.BeginVertical();
				// Show hide layer
				if (GUILayout.Button(eyeIcon, GUILayout.Width(40))) {
					levelEditorManager.HideLayer(layer);
				}
				
				GUILayout.EndVertical();
				
				// Layer information
				GUILayout.Label( layer.Name );
				
				if (GUILayout.Button("Select")) {
					levelEditorManager.SelectLayer(layer);
				}
				
				// The layer named exactly "Layer 1" gets no delete button, so it cannot be removed
				// from this window.
				if (layer.Name != "Layer 1") {
					if (GUILayout.Button("X", GUILayout.Width(40))) {
						// Deletion is delayed until after the foreach, because changing Layers
						// while enumerating it would break the loop.
						layerToDelete = layer;
					}
				}
				
				GUILayout.EndHorizontal();
			}
			
			GUILayout.EndVertical();
			
			GUILayout.EndScrollView();
			
			if (GUILayout.Button("Add Layer", GUILayout.Width(100))) {
				levelEditorManager.CreateLayer();
			}
			
			GUILayout.EndVertical();
		}
		
		if (layerToDelete != null) {
			levelEditorManager.RemoveLayer(layerToDelete);
		}
	}
	
	void settingsWindowManager( int windowID ) {

		// Collapse button
		if (GUI.Button(new Rect(0, 0, 20, 20), settingsWindowCollapsed ? "<":">")) {
			settingsWindowCollapsed = !settingsWindowCollapsed;
			
			if (settingsWindowCollapsed == true) {
				settingsWindowRect = new Rect(Screen.width-25, settingsWindowRect.y, 20, settingsWindowRect.height);
			} else {
				// Expanding restores the Start geometry, including y = 325, which lines up with
				// the layer window's restored bottom edge.
				settingsWindowRect = new Rect(Screen.width - 305, 325, 300, 300);
			}
		}
		
		// The resolution list and the toggles below it are drawn whether or not this window is
		// collapsed.
		settingsResScrollPosition = GUILayout.BeginScrollView(settingsResScrollPosition, GUILayout.Height(200));
		
		GUILayout.BeginVertical();
		
		if (GUILayout.Button("Level Editor - " + LevelEditorGlobals.EditorResolution.x + "x" + LevelEditorGlobals.EditorResolution.y)) {
			// These buttons only record PlayResolution. The screen resolution changes later, in
			// PlayPlaylist.
			LevelEditorGlobals.PlayResolution = LevelEditorGlobals.EditorResolution;
		}
		if (GUILayout.Button("WP - 800x480")) {
			LevelEditorGlobals.PlayResolution = new Vector2(800,480);
		}
		if (GUILayout.Button("iPhone Retina (4, 4S) - 960x640")) {
			LevelEditorGlobals.PlayResolution = new Vector2(960,640);
		}
		if (GUILayout.Button("iPhone 5 (5, 5C, 5S) - 1136x640")) {
			LevelEditorGlobals.PlayResolution = new Vector2(1136,640);
		}
		if (GUILayout.Button("iPad (1,2,Mini) - 1024x768")) {
			LevelEditorGlobals.PlayResolution = new Vector2(1024,768);
		}
		if (GUILayout.Button("iPad Retina (Air, MiniRetina) - 2048x1536")) {
			LevelEditorGlobals.PlayResolution = new Vector2(2048,1536);	
		}
		
		GUILayout.BeginHorizontal();
		
		GUILayout.Label("Custom");
		resWidth = GUILayout.TextField(resWidth, 4);
		resHeight = GUILayout.TextField(resHeight, 4);
		
		int width, height;
		// Parsing runs only on the frame the button is clicked, because && short-circuits.
		// Entering "1280" and "720" gives 1280x720, and each field takes at most 4 characters.
		if (GUILayout.Button("Select") && int.TryParse(resWidth, out width) && int.TryParse(resHeight, out height)) {
			// Text that is not a number, or empty, leaves the play resolution as it was.
			LevelEditorGlobals.PlayResolution = new Vector2(width, height);
		}
		
		GUILayout.EndHorizontal();
		
		GUILayout.EndVertical();
		
		GUILayout.EndScrollView();
		
		GUILayout.BeginVertical();
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("Record Mode");
		LevelEditorGlobals.RecordMode = GUILayout.Toggle(LevelEditorGlobals.RecordMode, "");
		GUILayout.EndHorizontal();
		
		if (LevelEditorGlobals.RecordMode) {
			// The mute toggles are hidden while record mode is off, but their values are kept.
			GUILayout.BeginHorizontal();
			GUILayout.Label("Mute music");
			LevelEditorGlobals.MuteMusic = GUILayout.Toggle(LevelEditorGlobals.MuteMusic, "");
			GUILayout.Label("Mute everything");
			LevelEditorGlobals.MuteEverything = GUILayout.Toggle(LevelEditorGlobals.MuteEverything, "");
			GUILayout.EndHorizontal();
		}
		
		GUILayout.BeginHorizontal();
		
		GUILayout.Label("Freeze time");
		LevelEditorGlobals.FreezeTime = GUILayout.Toggle(LevelEditorGlobals.FreezeTime, "");
		
		GUILayout.EndHorizontal();
		
		GUILayout.EndVertical();
		
	}
	
	/// <summary>
	/// Copies the current chunk's GUID and dates from the globals into the manager, where the
	/// metadata window reads them.
	/// </summary>
	public void RefreshData() {
		levelEditorManager.GUID = LevelEditorGlobals.currentChunkGUID;
		levelEditorManager.created = LevelEditorGlobals.currentChunkCreated;
		levelEditorManager.lastEdited = LevelEditorGlobals.currentChunkLastEdited;
	}
	
	private void PlayPlaylist() {
		// The globals are set before the scene loads, so the next scene sees the playlist, the
		// cleared edit-mode flag and the chosen resolution.
		LevelEditorGlobals.IsInEditMode = false;
		LevelEditorGlobals.chunkPlaylist.Clear();
		
		for (int i = 0; i < levelEditorManager.thumbnailPlaylist.Count; i++) {
			// The playlist order on screen becomes the play order. Each entry gives the
			// LevelChunkData stored in its thumbnail.
			LevelEditorGlobals.chunkPlaylist.Add ((levelEditorManager.thumbnailPlaylist[i] as ChunkThumbnail).chunk);
		}
		
		// The current full-screen state is kept. Until a resolution button is pressed,
		// PlayResolution holds its default of (0, 0).
		Screen.SetResolution((int)LevelEditorGlobals.PlayResolution.x, (int)LevelEditorGlobals.PlayResolution.y, Screen.fullScreen);
		Application.LoadLevel("LoadingScreen");
	}
	
	public void RefreshChunkThumbnails() {
		if (thumbnailList != null) {
			thumbnailList.Clear();
		}
		
		thumbnailList = new ArrayList();
		// LevelEditorManager.GetLevelChunkFiles returns a null list of paths when there is none,
		// and the method then leaves thumbnailList empty.
		String[] assets = LevelEditorManager.GetLevelChunkFiles();
		
		if (assets == null) {
			return;
		}

		foreach (var asset in assets) { 
			// Any path containing ".xml" anywhere is treated as a chunk file.
			if ( asset.Contains(".xml") ) {
				StringBuilder result = new StringBuilder();
				using (StreamReader sr = new StreamReader(asset)) {
				    string data;
					while ((data = sr.ReadLine()) != null )
					{
						// The file is read line by line, so the text given to the loader always
						// uses Environment.NewLine line endings.
						result.AppendLine(data);
					}
				}
				
				String XMLLoadString = result.ToString();
				
				LevelChunkData chunk = LevelChunkLoader.LoadLevelChunk(XMLLoadString);
				
				ChunkThumbnail t = new ChunkThumbnail();
					
				t.chunkName = chunk.name;
				t.GUID = chunk.guid;
				t.lastEdit = chunk.lastEditDate;
				t.chunk = chunk;

				Texture2D tn = new Texture2D(100, 80);
				
				// The last four characters, ".xml", are cut off: "Chunks/a1.xml" becomes
				// "Chunks/a1", and its image is read from "Chunks/a1.png". That file must exist,
				// or File.ReadAllBytes throws and the loop stops partway through.
				String pngLocation = asset.Remove(asset.Length - 4);
				
				// LoadImage resizes the texture to the PNG's own size, so it is then passed to
				// TextureScale.Bilinear with 100 by 80.
				tn.LoadImage(File.ReadAllBytes(pngLocation + ".png"));
				
				TextureScale.Bilinear(tn, 100, 80);
				
				t.image = tn;
				
				thumbnailList.Add(t);
			}
		}
		
	}
	
	/// <summary>
	/// Only one popup exists, so a second call replaces the title, message and callbacks of the
	/// first. Passing null for both callbacks shows Ok instead of Yes/No.
	/// </summary>
	public void CallPopup(String title, String message, Action yesCallback, Action noCallback) {
		popup.Title = title;
		popup.Message = message;
		popup.enabled = true;
		
		popup.yesCallback = yesCallback;
		popup.noCallback = noCallback;
 	}
	
	public void ShowHideBrushWindow() {
		brushWindowCollapsed = !brushWindowCollapsed;
	}
	
	/// <summary>
	/// Sets the same collapsed geometry as each window's own collapse button. The brush window has
	/// no rect to shrink, so it is only hidden.
	/// </summary>
	public void CollapseWindows() {
	    
		brushWindowCollapsed = true;
		chunkPlaylistWindowCollapsed = true;
		layerWindowCollapsed = true;
		 metaWindowCollapsed = true;
		settingsWindowCollapsed = true;
		
		metaWindowRect = new Rect(metaWindowRect.x, metaWindowRect.y, 20, metaWindowRect.height);
		layerWindowRect = new Rect(Screen.width-25, layerWindowRect.y, 20, layerWindowRect.height);
	    chunkPlaylistWindowRect = new Rect(chunkPlaylistWindowRect.x, chunkPlaylistWindowRect.y, 20, chunkPlaylistWindowRect.height);
	    settingsWindowRect = new Rect(Screen.width-25, settingsWindowRect.y, 20, settingsWindowRect.height);
	}
	
	void newButtonPressed() {
		levelEditorManager.NewChunk();
	}
	
	void thumbButtonClicked(ChunkThumbnail thumbnail) {
		levelEditorManager.thumbnailPlaylist.Add(thumbnail);
	}
	
	void openButtonPressed(ChunkThumbnail thumb) {
		levelEditorManager.OpenChunk(thumb.chunk);
	}
}

/// <summary>
/// Static state that persists across Application.LoadLevel. The editor and play scenes use it to
/// pass the current chunk, the playlist and the settings to each other.
/// </summary>
public static class LevelEditorGlobals {
	
	public static String currentChunkName;
	public static String currentChunkOriginalAuthor;
	public static String currentChunkLastAuthor;
	public static String currentChunkDifficulty;
	public static bool currentChunkWow;
	public static bool currentChunkHasExtender;
	
	public static String currentChunkGUID;
	public static DateTime currentChunkCreated;
	public static DateTime currentChunkLastEdited;
	
	public static bool HasUnsavedChanges;
	
	/// <summary>
	/// Starts as true, so the Freeze time toggle is on before the user touches it.
	/// </summary>
	public static bool FreezeTime = true;
	
	public static bool IsInEditMode;
	public static bool IsInEditor;
	
	public static bool RecordMode;
	public static bool MuteEverything;
	public static bool MuteMusic;
	
	public static Vector2 EditorResolution;
	public static Vector2 PlayResolution;
	
	public static EditorModeEnum EditorMode;
	
	public static LevelChunkData levelData;
	
	/// <summary>
	/// PlayPlaylist fills this list and Awake reads it back to rebuild the thumbnail playlist when
	/// the editor loads again.
	/// </summary>
	public static List<LevelChunkData> chunkPlaylist;
	
	
}
