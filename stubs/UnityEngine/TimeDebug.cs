// Stand-in for Unity's UnityEngine.Time (simulated clock), Debug and LayerMask (the engine is not rebuilt).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Time only reports values that the engine sets, and deltaTime and time switch to the fixed
    /// step while inFixed is set. Debug adds each message to EngineHost.Log with a tag and counts
    /// errors and exceptions. LayerMask names come from a fixed table, not from project settings.
    /// </summary>
    public static class Time
    {
        internal static float dt, unscaledDt, fixedDt = 0.02f, scale = 1f, smoothDt;
        internal static double t, unscaledT, fixedT, realT;
        internal static int frames;
        internal static bool inFixed;
        internal static void Reset() { dt = unscaledDt = smoothDt = 0; t = unscaledT = fixedT = realT = 0; fixedDt = 0.02f; scale = 1f; frames = 0; inFixed = false; }
        public static float deltaTime => inFixed ? fixedDt : dt;
        public static float unscaledDeltaTime => unscaledDt;
        public static float smoothDeltaTime => smoothDt;
        public static float time => (float)(inFixed ? fixedT : t);
        public static float unscaledTime => (float)unscaledT;
        public static float timeSinceLevelLoad => (float)(t - Engine.levelLoadTime);
        public static float fixedTime => (float)fixedT;
        public static float realtimeSinceStartup => (float)realT;
        public static int frameCount => frames;
        public static float fixedDeltaTime { get => fixedDt; set => fixedDt = value; }
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float timeScale
        {
            get => scale;
            set { if (value < 0) throw new ArgumentException("Time.timeScale can't be negative"); scale = value; }
        }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        internal static void Write(LogType type, string text)
        {
            string tag = type == LogType.Log ? "Log" : type == LogType.Warning ? "Warning" : type == LogType.Exception ? "Exception" : "Error";
            EngineHost.Log.Add("[" + tag + "] " + text);
            if (type == LogType.Error || type == LogType.Assert) EngineHost.ErrorCount++;
            if (type == LogType.Exception) EngineHost.ExceptionCount++;
            EngineHost.RaiseLog(text, type);
        }
        static string S(object m) => m == null ? "Null" : m.ToString();
        public static void Log(object message) => Write(LogType.Log, S(message));
        /// <summary>
        /// The context object is dropped, while Unity keeps it so the editor can highlight it.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, S(message));
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Write(LogType.Error, S(message));
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception e) => Write(LogType.Exception, e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        public static void LogException(Exception e, Object context) => LogException(e);
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public struct LayerMask
    {
        // The layer names the game uses (Layers and the scenes); index as in the project's tag manager.
        internal static readonly string[] names = new string[32];
        static LayerMask()
        {
            string[] builtin = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
            Array.Copy(builtin, names, builtin.Length);
            string[] game = { "Platforms_Default", "Platforms_WoodenBox", "Notifications", "Player", "GUI" };
            for (int i = 0; i < game.Length; i++) names[8 + i] = game[i];
        }
        int mask;
        public int value { get => mask; set => mask = value; }
        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int i) => new LayerMask { mask = i };
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName) is int i && i >= 0 && layerName != "" ? i : -1;
        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? names[layer] ?? "" : "";
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }
}
