// The host's commands: wait, tap/hold/release, key, send, click, event, scene, show, quit.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static class Commands
	{
		public const float FrameTime = 1f / 30f;

		public static void Run(string line, Printer printer)
		{
			string[] words = line.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
			switch (words[0])
			{
				case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture), printer); break;
				case "tap": Mouse(true); Frame(printer); Mouse(false); Frame(printer); break;
				case "hold": Mouse(true); Frame(printer); break;
				case "release": Mouse(false); Frame(printer); break;
				case "key": EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); Frame(printer); break;
				case "send":
				case "event": Send(words[1], words[2], words.Length > 3 ? words[3] : null); Frame(printer); break;
				case "click": EngineHost.QueueGuiClick(line.Substring(6)); Frame(printer); break;
				case "scene": Application.LoadLevel(words[1]); Frame(printer); break;
				case "show": printer.Show(); break;
				case "quit": EngineHost.Quit(); break;
				default: Console.WriteLine("unknown command: " + words[0]); break;
			}
		}

		public static void Wait(float seconds, Printer printer = null)
		{
			for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n && !EngineHost.QuitRequested; i++) Frame(printer);
		}

		static void Frame(Printer printer)
		{
			EngineHost.Step(1, FrameTime);
			if (printer != null) printer.Report();
		}

		static void Mouse(bool down)
		{
			EngineHost.SetMousePosition(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
			EngineHost.SetMouseButton(0, down);
		}

		// What a button does: a message to the object with that tag, its argument converted to the receiver's parameter type.
		public static void Send(string tag, string message, string argument)
		{
			GameObject target = GameObject.FindGameObjectWithTag(tag);
			if (target == null) { Console.WriteLine("no object tagged " + tag); return; }
			if (argument == null) { target.SendMessage(message); return; }
			ParameterInfo parameter = target.GetComponents<MonoBehaviour>()
				.Select(b => b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(m => m != null && m.GetParameters().Length == 1).Select(m => m.GetParameters()[0]).FirstOrDefault();
			Type type = parameter == null || parameter.ParameterType == typeof(object) ? typeof(string) : parameter.ParameterType;
			object value = type.IsEnum ? Enum.Parse(type, argument, true) : Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
			target.SendMessage(message, value);
		}
	}
}
