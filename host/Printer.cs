// Prints what the game does beside its log: the screen that shows, what it reports to the outside services, and on `show` the texts of the shown canvases.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public class Printer
	{
		string screen;
		float volume = 1;
		int vibrations;
		readonly Dictionary<string, int> printed = new Dictionary<string, int>();

		public static string CurrentScreen()
		{
			GUIManager gui = GUIManager.Instance;
			if (gui == null) return null;
			// The private field is found by name. If it is renamed, GetField gives null and this
			// call throws.
			return typeof(GUIManager).GetField("_currentScreen", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(gui).ToString();
		}

		public void Report()
		{
			string now = CurrentScreen();
			// The screen is printed only when it changes, not on every Report.
			if (now != null && now != screen) Console.WriteLine("screen: " + (screen = now));
			New("analytics", GA.Events);
			New("url opened", EngineHost.OpenedUrls);
			New("score reported", PlayGamesPlatform.ReportedScores.Select(s => s.board + " " + s.score));
			New("achievement reported", PlayGamesPlatform.ReportedProgress.Select(s => s.achievement + " " + s.progress));
			New("achievement incremented", PlayGamesPlatform.IncrementedAchievements.Select(s => s.achievement + " " + s.steps));
			New("shown", PlayGamesPlatform.ShownUIs);
			New("ad shown", AdColony.ShownAds);
			if (AudioListener.volume != volume) Console.WriteLine("sound volume: " + (volume = AudioListener.volume));
			if (EngineHost.VibrateCount != vibrations) Console.WriteLine("vibrated: " + (vibrations = EngineHost.VibrateCount));
			Game.ReportEditor();
			Game.ReportChunks();
		}

		void New(string what, IEnumerable<string> records)
		{
			string[] all = records.ToArray();
			int done;
			printed.TryGetValue(what, out done);
			// Only records added since the last call for this label are printed: with 3 printed
			// and 5 now, the last 2 appear. If the list shrank, as when cleared, printing starts
			// again from the first record.
			if (all.Length < done) done = 0;
			foreach (string record in all.Skip(done)) Console.WriteLine(what + ": " + record);
			printed[what] = all.Length;
		}

		public void Show()
		{
			Console.WriteLine("screen: " + CurrentScreen());
			foreach (CanvasController canvas in UnityEngine.Object.FindObjectsOfType<CanvasController>().Where(c => c.IsVisible))
			{
				IEnumerable<string> texts = canvas.GetComponentsInChildren<Text>().Select(t => t.text)
					.Concat(canvas.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(t => t.text))
					.Concat(canvas.GetComponentsInChildren<Toggle>().Select(t => t.name + (t.isOn ? " on" : " off")))
					.Where(t => !string.IsNullOrEmpty(t));
				Console.WriteLine("  " + canvas.name + ": " + string.Join(" | ", texts));
			}
			Game.ShowEditor();
		}
	}
}
