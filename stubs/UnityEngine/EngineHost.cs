// Not Unity API: the host's controls over the Unity stand-in (scenes, prefab templates, frames, input, log, reset).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static readonly List<string> Log = new List<string>();
        public static int ErrorCount, ExceptionCount, VibrateCount;
        public static event Action<string, LogType> LogMessage;
        public static readonly List<string> OpenedUrls = new List<string>();
        public static readonly List<string> AndroidCalls = new List<string>();
        public static bool QuitRequested;
        internal static void RaiseLog(string text, LogType type) => LogMessage?.Invoke(text, type);

        public static IEnumerable<GameObject> SceneObjects => Engine.sceneObjects.Where(g => !g.destroyed).ToArray();
        public static IEnumerable<GameObject> RootObjects => SceneObjects.Where(g => g.transform.parent == null);

        public static void Reset()
        {
            Engine.Reset();
            Time.Reset();
            Input.Reset();
            GUI.Reset();
            PlayerPrefs.Reset();
            Screen.Reset();
            Random.Reset();
            Application.Reset();
            Resources.Reset();
            Physics2D.Reset();
            WWW.unsettled.Clear();
            AudioListener.volume = 1f;
            Log.Clear(); ErrorCount = ExceptionCount = VibrateCount = 0;
            OpenedUrls.Clear(); AndroidCalls.Clear(); QuitRequested = false;
        }

        public static void RegisterScene(string name, Action build)
        {
            Engine.scenes[name] = build;
            if (!Engine.sceneOrder.Contains(name)) Engine.sceneOrder.Add(name);
        }
        public static void RegisterPrefab(string resourcePath, GameObject template) => Engine.prefabs[resourcePath] = template;
        public static GameObject CreateTemplate(string name)
        {
            Engine.templateScope++;
            try { return new GameObject(name); } finally { Engine.templateScope--; }
        }
        // new GameObjects made inside build are templates (assets) too.
        public static GameObject CreateTemplate(string name, Action<GameObject> build)
        {
            Engine.templateScope++;
            try { var g = new GameObject(name); build(g); return g; } finally { Engine.templateScope--; }
        }
        // Runs build like a scene load: Awake/OnEnable of what it creates come after build returns (inspector values set first).
        public static void BuildScene(Action build) => Engine.BuildScene(build);

        public static void LoadFirstScene(string name) => Engine.LoadScene(name, false);
        public static void Step(int frames = 1, float dt = 1f / 30f)
        {
            for (int i = 0; i < frames && !QuitRequested; i++) Engine.Frame(dt);
        }
        public static void RunSeconds(float seconds, float dt = 1f / 30f)
        {
            double end = Time.unscaledT + seconds - dt * 0.5;
            while (Time.unscaledT < end && !QuitRequested) Engine.Frame(dt);
        }

        public static void SetMouseButton(int button, bool down) => Input.mouse[button] = down;
        public static void SetMousePosition(Vector3 position) => Input.mousePos = position;
        public static void SetKey(KeyCode key, bool down) { if (down) Input.keys.Add(key); else Input.keys.Remove(key); }
        public static void PressKey(KeyCode key) { Input.keys.Add(key); Input.oneFrame.Add(key); }
        public static void SetAxis(string axis, float value) => Input.axes[axis] = value;
        public static void SetTouches(Touch[] touches) => Input.touchList = touches ?? new Touch[0];
        public static void QueueGuiClick(string label) => GUI.queued.Add(label);
        public static void QueueGuiText(string label, string text) => GUI.queuedText[label] = text;
        public static void SetScreenSize(int width, int height) { Screen.w = width; Screen.h = height; }

        public static void SendFocus(bool focus) => Engine.Broadcast("OnApplicationFocus", focus);
        public static void SendPause(bool pause) => Engine.Broadcast("OnApplicationPause", pause);
        public static void Quit()
        {
            Engine.Broadcast("OnApplicationQuit", null);
            PlayerPrefs.Save();
            QuitRequested = true;
        }
    }
}
