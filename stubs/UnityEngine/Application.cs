// Stand-in for Unity's UnityEngine.Application, Screen, SystemInfo, Handheld, AudioListener and AsyncOperation (the engine is not rebuilt).
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, MetroPlayerX86 = 18, MetroPlayerX64 = 19, MetroPlayerARM = 20, WP8Player = 21 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown, Hungarian = 18 }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress => isDone ? 1f : 0f;
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel => Engine.sceneOrder.IndexOf(loadedLevelName);
        public static int levelCount => Engine.sceneOrder.Count;
        public static bool isLoadingLevel => Engine.pendingLoad != null;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => true;
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WP8Player;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static string version => "1.0";
        public static string unityVersion => "4.6.0f3";
        public static string bundleIdentifier => "game";
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage =>
            Enum.TryParse(CultureInfo.CurrentUICulture.Parent.EnglishName ?? "", out SystemLanguage l) ? l :
            Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out l) ? l : SystemLanguage.English;
        public static string dataPath => AppContext.BaseDirectory;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string temporaryCachePath => Path.Combine(Path.GetTempPath(), "unity-cache");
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
        internal static void Reset() { loadedLevelName = ""; }

        public static void LoadLevel(string name) => Engine.RequestLoad(name, false, null);
        public static void LoadLevel(int index) => LoadLevel(Name(index));
        public static void LoadLevelAdditive(string name) => Engine.RequestLoad(name, true, null);
        public static void LoadLevelAdditive(int index) => LoadLevelAdditive(Name(index));
        public static AsyncOperation LoadLevelAsync(string name) { var op = new AsyncOperation(); Engine.RequestLoad(name, false, op); return op; }
        public static AsyncOperation LoadLevelAsync(int index) => LoadLevelAsync(Name(index));
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { var op = new AsyncOperation(); Engine.RequestLoad(name, true, op); return op; }
        public static AsyncOperation LoadLevelAdditiveAsync(int index) => LoadLevelAdditiveAsync(Name(index));
        static string Name(int index) => index >= 0 && index < Engine.sceneOrder.Count ? Engine.sceneOrder[index] : "#" + index;

        public static void OpenURL(string url) { EngineHost.OpenedUrls.Add(url); }
        public static void Quit() => EngineHost.Quit();
        public static void CaptureScreenshot(string filename) => CaptureScreenshot(filename, 1);
        public static void CaptureScreenshot(string filename, int superSize)
        {
            var tex = new Texture2D(Screen.width, Screen.height);
            var path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
            File.WriteAllBytes(path, tex.EncodeToPNG());
        }
        public static void RegisterLogCallback(LogCallback handler) => logMessageReceived += handler;
        public static event LogCallback logMessageReceived
        {
            add => EngineHost.LogMessage += (t, ty) => value(t, "", ty);
            remove { }
        }
    }

    public class Resolution { public int width, height, refreshRate; }

    public static class Screen
    {
        internal static int w = 800, h = 480;
        internal static void Reset() { w = 800; h = 480; }
        public static int width => w;
        public static int height => h;
        public static float dpi { get; set; } = 160f;
        public static bool fullScreen { get; set; } = true;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static bool showCursor { get; set; } = true;
        public static Resolution currentResolution => new Resolution { width = w, height = h, refreshRate = 60 };
        public static Resolution[] resolutions => new[] { currentResolution };
        public static void SetResolution(int width, int height, bool full) { w = width; h = height; fullScreen = full; }
        public static void SetResolution(int width, int height, bool full, int preferredRefreshRate) => SetResolution(width, height, full);
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => "0000-stand-in-device";
        public static string deviceModel => "Stand-in device";
        public static string deviceName => Environment.MachineName;
        public static string operatingSystem => Environment.OSVersion.ToString();
        public static int systemMemorySize => 2048;
        public static int graphicsMemorySize => 512;
        public static int processorCount => Environment.ProcessorCount;
        public static bool supportsVibration => true;
        public static bool supportsAccelerometer => true;
    }

    public static class Handheld
    {
        public static void Vibrate() => EngineHost.VibrateCount++;
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
