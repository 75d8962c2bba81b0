// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUIContent): draws nothing; controls answer the input the host queued by label.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    [Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int horizontal => left + right;
        public int vertical => top + bottom;
    }

    [Serializable]
    public class GUIContent
    {
        public string text { get; set; } = "";
        public Texture image { get; set; }
        public string tooltip { get; set; } = "";
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
        internal string Label => !string.IsNullOrEmpty(text) ? text : image != null ? image.name : "";
    }

    [Serializable]
    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
        public Texture2D background { get; set; }
    }

    [Serializable]
    public class GUIStyle
    {
        public string name { get; set; } = "";
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool wordWrap { get; set; }
        public bool richText { get; set; } = true;
        public float fixedWidth { get; set; }
        public float fixedHeight { get; set; }
        public RectOffset padding { get; set; } = new RectOffset();
        public RectOffset margin { get; set; } = new RectOffset();
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public static GUIStyle none => new GUIStyle { name = "none" };
        // Plain metrics: each glyph 0.6 of the font size wide, lines 1.2 times the size.
        public Vector2 CalcSize(GUIContent content)
        {
            var lines = (content?.text ?? "").Split('\n');
            float size = fontSize > 0 ? fontSize : 13;
            float w = lines.Max(l => l.Length) * size * 0.6f, h = lines.Length * size * 1.2f;
            if (content?.image != null) { w += content.image.width; h = Mathf.Max(h, content.image.height); }
            return new Vector2(fixedWidth > 0 ? fixedWidth : w + padding.horizontal, fixedHeight > 0 ? fixedHeight : h + padding.vertical);
        }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivot) =>
            GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);
        internal static readonly List<string> queued = new List<string>();
        internal static readonly Dictionary<string, string> queuedText = new Dictionary<string, string>();
        static string nextName, focused, lastLabel = "";
        public static Color color { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static bool changed { get; set; }
        public static int depth { get; set; }
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        internal static void Reset()
        {
            queued.Clear(); queuedText.Clear(); nextName = focused = null; lastLabel = "";
            color = Color.white; enabled = true; changed = false; depth = 0; matrix = Matrix4x4.identity;
        }
        internal static void BeginFrame() { matrix = Matrix4x4.identity; lastLabel = ""; }
        internal static void EndFrame()
        {
            foreach (var q in queued) Debug.LogWarning("Queued GUI click '" + q + "' found no control");
            foreach (var q in queuedText.Keys) Debug.LogWarning("Queued GUI text for '" + q + "' found no control");
            queued.Clear(); queuedText.Clear();
        }
        // A control without a label of its own goes by the label drawn just before it.
        static string Key(string label) => string.IsNullOrEmpty(label) ? lastLabel : label;
        internal static void Labelled(string text) { if (!string.IsNullOrEmpty(text)) lastLabel = text; }
        internal static bool Clicked(string label)
        {
            string name = nextName; nextName = null;
            // "Layer 2/Select" is the Select button drawn after the label "Layer 2".
            int i = queued.IndexOf(lastLabel + "/" + Key(label));
            if (i < 0) i = queued.IndexOf(Key(label));
            if (i < 0 && name != null) i = queued.IndexOf(name);
            if (i < 0 || !enabled) return false;
            queued.RemoveAt(i);
            changed = true;
            if (name != null) focused = name;
            return true;
        }
        internal static string Typed(string text, int maxLength)
        {
            string name = nextName; nextName = null;
            string key = name != null && queuedText.ContainsKey(name) ? name : queuedText.ContainsKey(Key(null)) ? Key(null) : null;
            if (key == null || !enabled) return text;
            var v = queuedText[key];
            queuedText.Remove(key);
            changed = true;
            if (name != null) focused = name;
            return maxLength > 0 && v.Length > maxLength ? v.Substring(0, maxLength) : v;
        }
        internal static int Pick(int selected, IEnumerable<string> labels)
        {
            nextName = null;
            var l = labels.ToList();
            int found = l.FindIndex(x => queued.Contains(x ?? ""));
            if (found < 0 || !enabled) return selected;
            queued.Remove(l[found]);
            changed = true;
            return found;
        }
        internal static string Name(Texture t) => t != null ? t.name : "";

        public static void Label(Rect r, string text) => Labelled(text);
        public static void Label(Rect r, string text, GUIStyle style) => Labelled(text);
        public static void Label(Rect r, GUIContent content, GUIStyle style) => Labelled(content?.text);
        public static void DrawTexture(Rect r, Texture image) { }
        public static void DrawTexture(Rect r, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
        public static void DrawTexture(Rect r, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
        public static bool Button(Rect r, string text) => Clicked(text);
        public static bool Button(Rect r, string text, GUIStyle style) => Clicked(text);
        public static bool Button(Rect r, Texture image) => Clicked(Name(image));
        public static bool Button(Rect r, GUIContent content, GUIStyle style) => Clicked(content?.Label);
        /// <summary>
        /// True once per queued click here, whereas Unity's RepeatButton stays true on each frame
        /// while the mouse is held on it.
        /// </summary>
        public static bool RepeatButton(Rect r, string text) => Clicked(text);
        public static bool Toggle(Rect r, bool value, string text) => Clicked(text) ? !value : value;
        public static int Toolbar(Rect r, int selected, string[] texts) => Pick(selected, texts);
        public static int Toolbar(Rect r, int selected, Texture[] images) => Pick(selected, images.Select(Name));
        public static string TextField(Rect r, string text) => Typed(text, 0);
        public static string TextField(Rect r, string text, int maxLength) => Typed(text, maxLength);
        /// <summary>
        /// The rect comes back unchanged, so a window never moves, unlike Unity, where
        /// GUI.DragWindow inside func can move the rect that Window returns.
        /// </summary>
        public static Rect Window(int id, Rect r, WindowFunction func, string text) { Labelled(text); func(id); return r; }
        /// <summary>
        /// Gives back scrollPosition as passed, so the view never scrolls; Unity returns the
        /// position moved by the user's drag or wheel.
        /// </summary>
        public static Vector2 BeginScrollView(Rect r, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar) => scrollPosition;
        public static void EndScrollView() { }
        public static void EndScrollView(bool handleScrollWheel) { }
        public static void SetNextControlName(string name) => nextName = name;
        public static string GetNameOfFocusedControl() => focused ?? "";
        public static void FocusControl(string name) => focused = name;
    }

    public sealed class GUILayoutOption
    {
        internal readonly float value;
        internal GUILayoutOption(float value) { this.value = value; }
    }

    public static class GUILayout
    {
        /// <summary>
        /// The width and height stored in these options are never read, and the layout groups below
        /// have empty bodies, so nothing is measured or placed as Unity's layout would.
        /// </summary>
        public static GUILayoutOption Width(float w) => new GUILayoutOption(w);
        public static GUILayoutOption Height(float h) => new GUILayoutOption(h);
        public static void Label(string text, params GUILayoutOption[] options) => GUI.Labelled(text);
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Labelled(text);
        public static void Label(Texture image, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) => GUI.Clicked(text);
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Clicked(text);
        public static bool Button(Texture image, params GUILayoutOption[] options) => GUI.Clicked(GUI.Name(image));
        public static bool Button(GUIContent content, params GUILayoutOption[] options) => GUI.Clicked(content?.Label);
        public static bool RepeatButton(string text, params GUILayoutOption[] options) => GUI.Clicked(text);
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) => GUI.Clicked(text) ? !value : value;
        public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options) => GUI.Pick(selected, texts);
        public static string TextField(string text, params GUILayoutOption[] options) => GUI.Typed(text, 0);
        public static string TextField(string text, int maxLength, params GUILayoutOption[] options) => GUI.Typed(text, maxLength);
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        /// <summary>
        /// As with GUI.BeginScrollView, the position is returned unchanged, so layout scroll views
        /// never scroll here.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) => scrollPosition;
        public static void EndScrollView() { }
    }
}
