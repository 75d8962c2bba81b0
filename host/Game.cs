// The host's scenes: builders for the scenes and prefabs the game loads (engine assets that are not written), and the boot.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Host.Wiring;

namespace Host
{
	public static partial class Game
	{
		// Resets the engine, registers scenes and prefabs, and loads the first scene.
		public static void Start(string firstScene = "Splash")
		{
			// Register runs between Reset and LoadFirstScene, so firstScene (Splash unless given)
			// must be one of the names registered there.
			EngineHost.Reset();
			Register();
			EngineHost.LoadFirstScene(firstScene);
		}

		public static void Register()
		{
			EngineHost.RegisterScene("Splash", Splash);
			// GamePlay and LoadingScreen build the same loading screen, whose scenesToLoad names
			// World and GUI, the next two registered here.
			EngineHost.RegisterScene("GamePlay", Loading);
			EngineHost.RegisterScene("LoadingScreen", Loading);
			EngineHost.RegisterScene("World", World);
			EngineHost.RegisterScene("GUI", Gui);
			EngineHost.RegisterScene("Level Editor", LevelEditor);
			// Prefab templates register along with the scenes, so they are in place before the
			// first scene is loaded.
			RegisterPrefabs();
			RegisterGuiPrefabs();
		}

		static GameObject Camera2D(string name, string tag, Transform parent = null)
		{
			GameObject go = Obj(name, parent, tag, typeof(Camera));
			// Orthographic size 5 is half the view's height, so it shows 10 world units top to
			// bottom; z of -10 puts it in front of objects at z 0.
			go.camera.orthographic = true;
			go.camera.orthographicSize = 5;
			go.transform.position = new Vector3(0, 0, -10);
			return go;
		}

		static void Splash()
		{
			Camera2D("Main Camera", Tags.MainCamera);
			GameObject splash = Obj("Splash", null, null);
			SplashManager manager = splash.AddComponent<SplashManager>();
			manager.Cloud = new[] { Resources.Load<Sprite>("Splash/Cloud") };
		}

		static void Loading()
		{
			// Untagged, unlike the Splash and level editor cameras, which take Tags.MainCamera.
			Camera2D("Loading Camera", null);
			GameObject loading = Obj("LoadingScreen", null, null);
			LoadingScreenManager manager = loading.AddComponent<LoadingScreenManager>();
			manager.screenContent = Obj("ScreenContent", loading.transform, null, typeof(Canvas));
			manager.tipsLabel = Obj("Tips", manager.screenContent.transform, null).AddComponent<TMPro.TextMeshProUGUI>();
			manager.funnyPhraseLabel = Obj("FunnyPhrase", manager.screenContent.transform, null).AddComponent<TMPro.TextMeshProUGUI>();
			manager.scenesToLoad = new[] { "World", "GUI" };
			manager.delayToNextFunnyPhrase = 1;
			manager.gameTips = new[] { "Tap to jump, tap again in the air to spin." };
			manager.funnyPhrases = new[] { "Waxing the board...", "Filling the sea..." };
		}
	}
}
