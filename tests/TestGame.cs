using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using GooglePlayGames;
using Host;
using UnityEngine;

// Starts the game as the host does, on fresh storage, and steps it.
public static class TestGame
{
	public static void FreshStorage()
	{
		string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
		using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
			foreach (string file in store.GetFileNames("*.table")) store.DeleteFile(file);
		typeof(Assets.Storage.GameStorageManager).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		GA.Events.Clear();
		MasterAudio.Calls.Clear();
		AdColony.ShownAds.Clear();
		PlayGamesPlatform.RefuseSignIn = false;
		PlayGamesPlatform.ReportedScores.Clear();
		PlayGamesPlatform.ReportedProgress.Clear();
		PlayGamesPlatform.ShownUIs.Clear();
	}

	// Boots to the Home screen; prepare runs after the storage is fresh and before the first scene loads.
	public static void Boot(Action prepare = null)
	{
		FreshStorage();
		EngineHost.Reset();
		if (prepare != null) prepare();
		Game.Start();
		Wait(6);
	}

	// Marks the tutorial as played, so that a run is a normal run.
	public static void TutorialPlayed()
	{
		Assets.Storage.Models.Settings settings = Assets.Storage.GameStorageManager.Instance.Settings;
		settings.HasPlayedTutorial = true;
		Assets.Storage.GameStorageManager.Instance.Settings = settings;
	}

	public static void Wait(float seconds) { Commands.Wait(seconds); }

	public static void Send(string tag, string message, string argument = null) { Commands.Send(tag, message, argument); Wait(Commands.FrameTime); }

	public static string CurrentScreen() { return Printer.CurrentScreen(); }
}
