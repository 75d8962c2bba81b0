// The start: plays Unity's part for the game's scripts (scenes built in code, frames, input) and prints what the game does.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		// With no commands: boot to Home, start a run and play it to its game over.
		static readonly string[] defaultScript = {
			"wait 6", "show", "send GUIManager OnPlayButtonClicked", "wait 7", "tap", "wait 1", "hold", "wait 0.5", "release", "wait 1", "tap", "wait 0.2", "tap", "wait 150", "show", "quit"
		};

		public static int Main(string[] args)
		{
			EngineHost.LogMessage += (text, type) => Console.WriteLine(type == LogType.Log ? text : "[" + type + "] " + text);
			Printer printer = new Printer();
			if (Environment.GetEnvironmentVariable("PHONE_MUSIC_PLAYING") == "1") Microsoft.Xna.Framework.Media.MediaPlayer.Play();
			Game.Start();
			foreach (string line in Lines(args))
			{
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
				Console.WriteLine("> " + line.Trim());
				Commands.Run(line.Trim(), printer);
				printer.Report();
				if (EngineHost.QuitRequested) break;
			}
			if (!EngineHost.QuitRequested) EngineHost.Quit();
			Console.WriteLine("errors: " + EngineHost.ErrorCount + ", exceptions: " + EngineHost.ExceptionCount);
			return 0;
		}

		static IEnumerable<string> Lines(string[] args)
		{
			if (args.Length > 0) return File.ReadAllLines(args[0]);
			if (!Console.IsInputRedirected) return Interactive();
			List<string> lines = new List<string>();
			string line;
			while ((line = Console.ReadLine()) != null) lines.Add(line);
			return lines.Count > 0 ? lines : defaultScript;
		}

		static IEnumerable<string> Interactive()
		{
			string line;
			while ((line = Console.ReadLine()) != null) yield return line;
		}
	}
}
