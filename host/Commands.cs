// The host's commands: wait, tap/hold/release, mouse, key, send, click, type, event, scene, show, quit.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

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
				case "mouse": pointer = words.Length > 2 ? new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0) : (Vector3?)null; EngineHost.SetMousePosition(Pointer); Frame(printer); break;
				case "key": foreach (string key in words[1].Split('+')) EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), key, true)); Frame(printer); Frame(printer); break;
				case "send":
				case "event": Send(words[1], words[2], words.Length > 3 ? words[3] : null, words[0] == "send"); Frame(printer); break;
				case "click": if (!ClickUi(line.Substring(6))) EngineHost.QueueGuiClick(line.Substring(6)); Frame(printer); break;
				case "type": EngineHost.QueueGuiText(line.Substring(5, line.IndexOf('=') - 5), line.Substring(line.IndexOf('=') + 1)); Frame(printer); break;
				case "scene": Application.LoadLevel(line.Substring(6).Trim()); Frame(printer); break;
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
			Contacts.Step();
			if (printer != null) printer.Report();
		}

		// Where tap, hold and release press: the screen's centre, or the point (pixels) the last `mouse X Y` gave.
		static Vector3? pointer;
		static Vector3 Pointer => pointer ?? new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

		static void Mouse(bool down)
		{
			EngineHost.SetMousePosition(Pointer);
			EngineHost.SetMouseButton(0, down);
		}

		// A touch on the shown uGUI button or toggle of that name (an IMGUI label when there is none).
		static bool ClickUi(string name)
		{
			Selectable ui = UnityEngine.Object.FindObjectsOfType<Selectable>().FirstOrDefault(s => s.name == name);
			if (ui is IPointerClickHandler handler) handler.OnPointerClick(new PointerEventData());
			return ui != null;
		}

		// What a button does: a message broadcast from the object with that tag (the game's buttons broadcast on the GUI
		// object, so that GUIManager and the canvas both answer), its argument converted to the receiver's parameter type.
		// An animation event (button false) goes to that object only.
		public static void Send(string tag, string message, string argument, bool button = true)
		{
			GameObject target = GameObject.FindGameObjectWithTag(tag);
			if (target == null) { Console.WriteLine("no object tagged " + tag); return; }
			if (argument == null) { if (button) target.BroadcastMessage(message); else target.SendMessage(message); return; }
			ParameterInfo parameter = (button ? target.GetComponentsInChildren<MonoBehaviour>() : target.GetComponents<MonoBehaviour>())
				.Select(b => b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(m => m != null && m.GetParameters().Length == 1).Select(m => m.GetParameters()[0]).FirstOrDefault();
			Type type = parameter == null || parameter.ParameterType == typeof(object) ? typeof(string) : parameter.ParameterType;
			object value = type.IsEnum ? Enum.Parse(type, argument, true) : Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
			if (button) target.BroadcastMessage(message, value); else target.SendMessage(message, value);
		}
	}
}
