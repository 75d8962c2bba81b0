// Stand-in for Unity's UnityEngine.Application, Screen, Handheld, AudioListener and AsyncOperation (the engine is not rebuilt).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WP8Player = 21 }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Jumps from 0 to 1 here; Unity reports loading progress in between.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel => Engine.sceneOrder.IndexOf(loadedLevelName);
        public static int levelCount => Engine.sceneOrder.Count;
        public static bool isEditor => false;
        /// <summary>
        /// Settable, and WP8Player by default, in this stub; Unity's platform is read-only and
        /// reports the running player.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WP8Player;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityGame");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        internal static void Reset() { loadedLevelName = ""; platform = RuntimePlatform.WP8Player; targetFrameRate = -1; runInBackground = false; }

        public static void LoadLevel(string name) => Engine.RequestLoad(name, false, null);
        public static void LoadLevel(int index) => LoadLevel(Name(index));
        public static void LoadLevelAdditive(string name) => Engine.RequestLoad(name, true, null);
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { var op = new AsyncOperation(); Engine.RequestLoad(name, true, op); return op; }
        static string Name(int index) => index >= 0 && index < Engine.sceneOrder.Count ? Engine.sceneOrder[index] : "#" + index;

        public static void OpenURL(string url) => EngineHost.OpenedUrls.Add(url);
        public static void Quit() => EngineHost.Quit();
        public static void CaptureScreenshot(string filename)
        {
            var path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
            // Encodes a new texture of screen size, not the rendered frame as Unity does.
            try { File.WriteAllBytes(path, new Texture2D(Screen.width, Screen.height).EncodeToPNG()); }
            catch (IOException e) { Debug.LogError("Failed to store screen shot (" + path + "): " + e.Message); }
        }
    }

    public static class Screen
    {
        internal static int w = 800, h = 480;
        internal static void Reset() { w = 800; h = 480; fullScreen = true; sleepTimeout = SleepTimeout.SystemSetting; }
        public static int width => w;
        public static int height => h;
        public static bool fullScreen { get; set; } = true;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static void SetResolution(int width, int height, bool full) { w = width; h = height; fullScreen = full; }
    }

    public static class Handheld
    {
        public static void Vibrate() => EngineHost.VibrateCount++;
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }
}
