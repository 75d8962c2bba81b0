// The level editor's scene, built in code (camera with grid and guide lines, the editor managers, the first layer, the selection,
// the right margin and the brush preview), and what the host prints of it: the mode, the pieces on each layer and in the
// selection, the playlist, the popup, and the files the editor writes under LevelEditorData/; in the game, the chunks laid ahead of the player.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using static Host.Wiring;

namespace Host
{
	public static partial class Game
	{
		// The palette: the element folders the game pools its chunk pieces from.
		static readonly string[] editorPalette = {
			"Prefabs/Gameplay/GameElements/Collectibles", "Prefabs/Gameplay/GameElements/PowerUps", "Prefabs/Gameplay/GameElements/Obstacles/Boxes",
			"Prefabs/Gameplay/GameElements/Obstacles/Isles", "Prefabs/Gameplay/GameElements/Obstacles/Platforms", "Prefabs/Gameplay/GameElements/Obstacles/Ramps",
			"Prefabs/Gameplay/GameElements/Obstacles/Bonus", "Prefabs/Gameplay/GameElements/Obstacles/Bombs", "Prefabs/Gameplay/GameElements/Obstacles/Poles",
			"Prefabs/Gameplay/GameElements/Decorative",
		};

		static void LevelEditor()
		{
			GameObject camera = Camera2D("Main Camera", Tags.MainCamera);
			camera.AddComponent<GridManager>();
			camera.AddComponent<EditorLineMarkers>();
			camera.AddComponent<RectangleSelection>();
			Obj("Layer 1", null, Tags.Layer);
			Obj("SelectedObjects", null, null);
			Obj("RightMargin", null, null).transform.position = new Vector3(10, 0, 0);
			GameObject preview = Obj("CurrentPrefab", null, null, typeof(EditorMouseFollower));

			GameObject editor = Obj("LevelEditorManager", null, Tags.LevelEditorManager, typeof(LevelEditorManager), typeof(PrefabsManager), typeof(EditorInputManager));
			PrefabsManager prefabs = editor.GetComponent<PrefabsManager>();
			prefabs.pathNames = editorPalette;
			prefabs.currentPrefab = preview;

			LevelEditorGUIManager gui = Obj("LevelEditorGUI", null, null, typeof(LevelEditorGUIManager)).GetComponent<LevelEditorGUIManager>();
			// The toolbar's pictures, in the order of EditorModeEnum; `click Brush` picks the brush.
			gui.toolbarTextures = Enum.GetNames(typeof(EditorModeEnum)).Select(n => new Texture2D(50, 50) { name = n }).ToArray();
			gui.eyeIcon = new Texture2D(16, 16) { name = "Eye" };
			gui.lockIcon = new Texture2D(16, 16) { name = "Lock" };
		}

		static string editorState;
		static HashSet<string> editorFiles;

		// Prints what changed in the editor since the last report.
		public static void ReportEditor()
		{
			LevelEditorManager editor = UnityEngine.Object.FindObjectOfType<LevelEditorManager>();
			if (editor == null || editor.Layers == null || editor.PrefabsManager == null) { editorState = null; return; }
			Popup popup = (Popup)typeof(LevelEditorGUIManager).GetField("popup", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor.GuiManager);
			string state = "editor: " + LevelEditorGlobals.EditorMode + " mode"
				+ (LevelEditorGlobals.EditorMode == EditorModeEnum.Brush && editor.PrefabsManager.currentPrefab.transform.childCount > 0
					? " (" + Pieces(editor.PrefabsManager.currentPrefab.transform) + ")" : "")
				+ "; view at " + At(Camera.main.transform.position) + ", size " + Camera.main.orthographicSize.ToString("0.#", CultureInfo.InvariantCulture)
				+ "; right margin " + GameObject.Find("RightMargin").transform.position.x.ToString("0.##", CultureInfo.InvariantCulture)
				+ string.Concat(editor.Layers.Cast<Layer>().Select(l => "; " + l.Name + (l.Selected ? "*" : "") + (l.Visible ? "" : " hidden") + ": "
					+ Pieces(GameObject.Find(l.Name)?.transform)))
				+ "; selected: " + Pieces(editor.PrefabsManager.SelectedObjects.transform)
				+ (editor.thumbnailPlaylist.Count > 0 ? "; playlist: " + string.Join(", ", editor.thumbnailPlaylist.Cast<object>().Select(t => t.GetType().GetField("chunkName").GetValue(t))) : "")
				+ (editor.IsGridEnabled ? "" : "; grid off")
				+ (popup.enabled ? "; popup " + popup.Title + ": " + popup.Message.Replace("\n", " / ") : "");
			if (state != editorState) Console.WriteLine(editorState = state);

			string[] files = Directory.Exists("LevelEditorData") ? Directory.GetFiles("LevelEditorData", "*", SearchOption.AllDirectories) : new string[0];
			if (editorFiles != null)
			{
				foreach (string file in files.Except(editorFiles)) Console.WriteLine("written: " + file);
				foreach (string file in editorFiles.Except(files)) Console.WriteLine("deleted: " + file);
			}
			editorFiles = new HashSet<string>(files);
		}

		static string chunksState;

		// Prints the chunks LevelChunksManager holds (name and left edge), oldest first, when they change.
		public static void ReportChunks()
		{
			LevelChunksManager manager = LevelChunksManager.Instance;
			if (manager == null) { chunksState = null; return; }
			Queue<LevelChunkController> chunks = (Queue<LevelChunkController>)typeof(LevelChunksManager).GetField("_loadedChunks", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager);
			string state = "chunks: " + (chunks.Count == 0 ? "none" : string.Join(", ", chunks.Select(c => c.chunkName + " at " + c.transform.position.x.ToString("0.#", CultureInfo.InvariantCulture))));
			if (state != chunksState) Console.WriteLine(chunksState = state);
		}

		// On `show`: where each piece of the editor lies.
		public static void ShowEditor()
		{
			LevelEditorManager editor = UnityEngine.Object.FindObjectOfType<LevelEditorManager>();
			if (editor == null || editor.Layers == null) return;
			foreach (Transform parent in editor.Layers.Cast<Layer>().Select(l => GameObject.Find(l.Name)?.transform).Append(editor.PrefabsManager.SelectedObjects.transform))
				if (parent != null)
					Console.WriteLine("  " + parent.name + ": " + string.Join(", ", parent.Cast<Transform>().Select(t => Short(t.name) + " at " + At(t.position))));
		}

		static string At(Vector3 p)
		{
			return p.x.ToString("0.##", CultureInfo.InvariantCulture) + " " + p.y.ToString("0.##", CultureInfo.InvariantCulture);
		}

		static string Short(string name) { return name.Replace("(Clone)", "").Split('/').Last(); }

		// "Coin x3, Box" from the pieces under parent, by their short names.
		static string Pieces(Transform parent)
		{
			if (parent == null || parent.childCount == 0) return "none";
			List<string> names = new List<string>();
			foreach (Transform child in parent) names.Add(Short(child.name));
			return string.Join(", ", names.GroupBy(n => n).Select(g => g.Key + (g.Count() > 1 ? " x" + g.Count() : "")));
		}
	}
}
