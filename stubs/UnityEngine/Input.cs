// Stand-in for Unity's UnityEngine.Input (the engine is not rebuilt): answers what the host set for the current frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32, Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36,
        Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64, LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, RightCommand, LeftCommand = 310, LeftWindows, RightWindows, AltGr, Help = 315, Print, SysReq, Break, Menu,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        RightApple = 309, LeftApple = 310
    }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static readonly bool[] mouse = new bool[7];
        static bool[] mouseNow = new bool[7], mousePrev = new bool[7];
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), oneFrame = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysNow = new HashSet<KeyCode>(), keysPrev = new HashSet<KeyCode>();
        internal static Vector3 mousePos;
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Touch[] touchList = new Touch[0];
        static Dictionary<string, KeyCode> names;

        internal static void Reset()
        {
            Array.Clear(mouse, 0, mouse.Length); mouseNow = new bool[7]; mousePrev = new bool[7];
            keys.Clear(); oneFrame.Clear(); keysNow = new HashSet<KeyCode>(); keysPrev = new HashSet<KeyCode>();
            mousePos = Vector3.zero; axes.Clear(); touchList = new Touch[0];
        }
        internal static void BeginFrame()
        {
            mousePrev = mouseNow; mouseNow = (bool[])mouse.Clone();
            keysPrev = keysNow; keysNow = new HashSet<KeyCode>(keys);
            foreach (var k in oneFrame) keys.Remove(k);
            oneFrame.Clear();
        }

        public static Vector3 mousePosition => mousePos;
        public static bool GetMouseButton(int b) => mouseNow[b];
        public static bool GetMouseButtonDown(int b) => mouseNow[b] && !mousePrev[b];
        public static bool GetMouseButtonUp(int b) => !mouseNow[b] && mousePrev[b];
        public static bool GetKey(KeyCode k) => keysNow.Contains(k);
        public static bool GetKeyDown(KeyCode k) => keysNow.Contains(k) && !keysPrev.Contains(k);
        public static bool GetKeyUp(KeyCode k) => !keysNow.Contains(k) && keysPrev.Contains(k);
        public static bool GetKey(string name) => GetKey(Key(name));
        public static bool GetKeyDown(string name) => GetKeyDown(Key(name));
        public static bool GetKeyUp(string name) => GetKeyUp(Key(name));
        public static bool anyKeyDown => keysNow.Any(k => !keysPrev.Contains(k)) || Enumerable.Range(0, 7).Any(GetMouseButtonDown);
        /// <summary>
        /// An axis that was never set reads 0 in this stub, while Unity throws an ArgumentException
        /// for an axis that is not set up in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static Touch[] touches => (Touch[])touchList.Clone();
        public static int touchCount => touchList.Length;
        public static Touch GetTouch(int index) => touchList[index];

        static KeyCode Key(string name)
        {
            if (names == null)
            {
                names = new Dictionary<string, KeyCode>();
                foreach (KeyCode k in Enum.GetValues(typeof(KeyCode)))
                {
                    string n = k.ToString();
                    // Names come from the enum member names, so RightControl is "right control",
                    // Mouse0 is "mouse0" and KeypadPlus is "keypad plus", while Unity's string
                    // names for these are "right ctrl", "mouse 0" and "[+]"; those Unity names
                    // throw here as unknown.
                    if (n.StartsWith("Alpha")) n = n.Substring(5);
                    else if (n.EndsWith("Arrow")) n = n.Substring(0, n.Length - 5);
                    else if (n.StartsWith("Keypad") && n.Length == 7) n = "[" + n.Substring(6) + "]";
                    else n = System.Text.RegularExpressions.Regex.Replace(n, "(?<=[a-z])(?=[A-Z])", " ");
                    names[n.ToLowerInvariant()] = k;
                }
                names["enter"] = KeyCode.KeypadEnter; names["return"] = KeyCode.Return;
            }
            if (names.TryGetValue(name, out var key)) return key;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }
}
