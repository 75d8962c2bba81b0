// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUIContent, GUISkin, Event): draws nothing; controls answer the input the host queued by label.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
    public enum ImagePosition { ImageLeft, ImageAbove, ImageOnly, TextOnly }
    public enum TextClipping { Overflow, Clip }
    public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, DragUpdated = 9, DragPerform = 10, Ignore = 11, Used = 12 }

    [Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int horizontal => left + right;
        public int vertical => top + bottom;
        public Rect Add(Rect r) => new Rect(r.x - left, r.y - top, r.width + horizontal, r.height + vertical);
        public Rect Remove(Rect r) => new Rect(r.x + left, r.y + top, r.width - horizontal, r.height - vertical);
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
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
        public GUIContent(string text, Texture image, string tooltip) { this.text = text; this.image = image; this.tooltip = tooltip; }
        public GUIContent(GUIContent src) { text = src.text; image = src.image; tooltip = src.tooltip; }
        public static GUIContent none => new GUIContent();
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
        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            if (other == null) return;
            name = other.name; font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment;
            wordWrap = other.wordWrap; richText = other.richText; clipping = other.clipping; imagePosition = other.imagePosition;
            fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight; stretchWidth = other.stretchWidth; stretchHeight = other.stretchHeight;
            contentOffset = other.contentOffset;
            padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
            margin = new RectOffset(other.margin.left, other.margin.right, other.margin.top, other.margin.bottom);
            border = new RectOffset(other.border.left, other.border.right, other.border.top, other.border.bottom);
            overflow = new RectOffset(other.overflow.left, other.overflow.right, other.overflow.top, other.overflow.bottom);
            normal = Copy(other.normal); hover = Copy(other.hover); active = Copy(other.active); focused = Copy(other.focused);
            onNormal = Copy(other.onNormal); onHover = Copy(other.onHover); onActive = Copy(other.onActive); onFocused = Copy(other.onFocused);
        }
        static GUIStyleState Copy(GUIStyleState s) => new GUIStyleState { textColor = s.textColor, background = s.background };
        public string name { get; set; } = "";
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool wordWrap { get; set; }
        public bool richText { get; set; } = true;
        public TextClipping clipping { get; set; }
        public ImagePosition imagePosition { get; set; }
        public float fixedWidth { get; set; }
        public float fixedHeight { get; set; }
        public bool stretchWidth { get; set; } = true;
        public bool stretchHeight { get; set; }
        public Vector2 contentOffset { get; set; }
        public RectOffset padding { get; set; } = new RectOffset();
        public RectOffset margin { get; set; } = new RectOffset();
        public RectOffset border { get; set; } = new RectOffset();
        public RectOffset overflow { get; set; } = new RectOffset();
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public GUIStyleState hover { get; set; } = new GUIStyleState();
        public GUIStyleState active { get; set; } = new GUIStyleState();
        public GUIStyleState focused { get; set; } = new GUIStyleState();
        public GUIStyleState onNormal { get; set; } = new GUIStyleState();
        public GUIStyleState onHover { get; set; } = new GUIStyleState();
        public GUIStyleState onActive { get; set; } = new GUIStyleState();
        public GUIStyleState onFocused { get; set; } = new GUIStyleState();
        public float lineHeight => (fontSize > 0 ? fontSize : 13) * 1.2f;
        public static GUIStyle none => new GUIStyle { name = "none" };
        // Plain metrics: each glyph 0.6 of the font size wide, lines of 1.2 times the size.
        public Vector2 CalcSize(GUIContent content)
        {
            var lines = (content?.text ?? "").Split('\n');
            float cw = (fontSize > 0 ? fontSize : 13) * 0.6f;
            float w = lines.Max(l => l.Length) * cw, h = lines.Length * lineHeight;
            if (content?.image != null) { w += content.image.width; h = Mathf.Max(h, content.image.height); }
            return new Vector2(fixedWidth > 0 ? fixedWidth : w + padding.horizontal, fixedHeight > 0 ? fixedHeight : h + padding.vertical);
        }
        public float CalcHeight(GUIContent content, float width)
        {
            if (fixedHeight > 0) return fixedHeight;
            var size = CalcSize(content);
            int rows = wordWrap && width > padding.horizontal ? Mathf.Max(1, Mathf.CeilToInt((size.x - padding.horizontal) / (width - padding.horizontal))) : (content?.text ?? "").Split('\n').Length;
            return rows * lineHeight + padding.vertical;
        }
        public void CalcMinMaxWidth(GUIContent content, out float minWidth, out float maxWidth) { minWidth = maxWidth = CalcSize(content).x; }
        public static implicit operator GUIStyle(string str) => GUI.skin.GetStyle(str);
        public override string ToString() => name;
    }

    public class GUISettings
    {
        public bool doubleClickSelectsWord { get; set; } = true;
        public Color cursorColor { get; set; } = Color.white;
    }

    public class GUISkin : ScriptableObject
    {
        public Font font { get; set; }
        public GUIStyle box { get; set; } = new GUIStyle { name = "box" };
        public GUIStyle label { get; set; } = new GUIStyle { name = "label", wordWrap = true };
        public GUIStyle button { get; set; } = new GUIStyle { name = "button" };
        public GUIStyle toggle { get; set; } = new GUIStyle { name = "toggle" };
        public GUIStyle textField { get; set; } = new GUIStyle { name = "textfield" };
        public GUIStyle textArea { get; set; } = new GUIStyle { name = "textarea" };
        public GUIStyle window { get; set; } = new GUIStyle { name = "window" };
        public GUIStyle horizontalSlider { get; set; } = new GUIStyle { name = "horizontalslider" };
        public GUIStyle horizontalSliderThumb { get; set; } = new GUIStyle { name = "horizontalsliderthumb" };
        public GUIStyle verticalSlider { get; set; } = new GUIStyle { name = "verticalslider" };
        public GUIStyle verticalSliderThumb { get; set; } = new GUIStyle { name = "verticalsliderthumb" };
        public GUIStyle horizontalScrollbar { get; set; } = new GUIStyle { name = "horizontalscrollbar" };
        public GUIStyle verticalScrollbar { get; set; } = new GUIStyle { name = "verticalscrollbar" };
        public GUIStyle scrollView { get; set; } = new GUIStyle { name = "scrollview" };
        public GUIStyle[] customStyles { get; set; } = new GUIStyle[0];
        public GUISettings settings { get; } = new GUISettings();
        IEnumerable<GUIStyle> All => new[] { box, label, button, toggle, textField, textArea, window, horizontalSlider, horizontalSliderThumb, verticalSlider, verticalSliderThumb, horizontalScrollbar, verticalScrollbar, scrollView }.Concat(customStyles);
        public GUIStyle FindStyle(string styleName) => All.FirstOrDefault(s => string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase));
        public GUIStyle GetStyle(string styleName)
        {
            var s = FindStyle(styleName);
            if (s == null) { Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "' Layout"); s = GUIStyle.none; }
            return s;
        }
    }

    public class Event
    {
        public static Event current { get; set; } = new Event { type = EventType.Repaint };
        public EventType type { get; set; }
        public EventType rawType => type;
        public Vector2 mousePosition { get; set; }
        public Vector2 delta { get; set; }
        public int button { get; set; }
        public int clickCount { get; set; }
        public KeyCode keyCode { get; set; }
        public char character { get; set; }
        public bool shift { get; set; }
        public bool control { get; set; }
        public bool alt { get; set; }
        public bool command { get; set; }
        public bool isKey => type == EventType.KeyDown || type == EventType.KeyUp;
        public bool isMouse => type <= EventType.MouseDrag;
        public void Use() => type = EventType.Used;
    }

    public static class GUIUtility
    {
        public static int hotControl { get; set; }
        public static int keyboardControl { get; set; }
        static int nextId;
        public static int GetControlID(FocusType focus) => ++nextId;
        public static int GetControlID(int hint, FocusType focus) => ++nextId;
        public static Vector2 ScreenToGUIPoint(Vector2 p) => p;
        public static Vector2 GUIToScreenPoint(Vector2 p) => p;
        public static void RotateAroundPivot(float angle, Vector2 pivot)
        {
            var t = Matrix4x4.TRS(pivot, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one);
            GUI.matrix = t * GUI.matrix;
        }
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot)
        {
            var t = Matrix4x4.TRS(pivot, Quaternion.identity, new Vector3(scale.x, scale.y, 1)) * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one);
            GUI.matrix = t * GUI.matrix;
        }
        public static void ExitGUI() { }
    }
    public enum FocusType { Native, Keyboard, Passive }

    public static class GUI
    {
        public delegate void WindowFunction(int id);
        internal static readonly List<string> queued = new List<string>();
        internal static readonly Dictionary<string, string> queuedText = new Dictionary<string, string>();
        static GUISkin defaultSkin;
        static string nextName, focused;
        internal static void Reset()
        {
            queued.Clear(); queuedText.Clear(); nextName = focused = null; skin = null;
            color = backgroundColor = contentColor = Color.white; enabled = true; changed = false; depth = 0; matrix = Matrix4x4.identity;
        }
        internal static void BeginFrame() { matrix = Matrix4x4.identity; }
        internal static void EndFrame()
        {
            foreach (var q in queued) Debug.LogWarning("Queued GUI click '" + q + "' found no control");
            queued.Clear();
            foreach (var q in queuedText.Keys) Debug.LogWarning("Queued GUI text for '" + q + "' found no control");
            queuedText.Clear();
        }
        // Consumes a queued click for a control with this label.
        internal static bool Clicked(string label)
        {
            string name = nextName; nextName = null;
            if (!enabled) return false;
            int i = queued.IndexOf(label ?? "");
            if (i < 0 && name != null) i = queued.IndexOf(name);
            if (i < 0) return false;
            queued.RemoveAt(i);
            changed = true;
            if (name != null) focused = name;
            return true;
        }
        internal static string Typed(string text)
        {
            string name = nextName; nextName = null;
            string key = name != null && queuedText.ContainsKey(name) ? name : text != null && queuedText.ContainsKey(text) ? text : null;
            if (key == null || !enabled) return text;
            var v = queuedText[key];
            queuedText.Remove(key);
            changed = true;
            if (name != null) focused = name;
            return v;
        }
        internal static int Pick(int selected, IEnumerable<string> labels)
        {
            var l = labels.ToList();
            string name = nextName; nextName = null;
            int found = l.FindIndex(x => queued.Contains(x ?? ""));
            if (found < 0 || !enabled) return selected;
            queued.Remove(l[found]);
            changed = true;
            return found;
        }
        static string L(Texture t) => t != null ? t.name : "";

        public static GUISkin skin { get => defaultSkin ??= new GUISkin { name = "GameSkin" }; set => defaultSkin = value; }
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static bool changed { get; set; }
        public static int depth { get; set; }
        public static string tooltip { get; set; } = "";
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void Label(Rect r, string text) { }
        public static void Label(Rect r, string text, GUIStyle style) { }
        public static void Label(Rect r, Texture image) { }
        public static void Label(Rect r, Texture image, GUIStyle style) { }
        public static void Label(Rect r, GUIContent content) { }
        public static void Label(Rect r, GUIContent content, GUIStyle style) { }
        public static void Box(Rect r, string text) { }
        public static void Box(Rect r, string text, GUIStyle style) { }
        public static void Box(Rect r, Texture image) { }
        public static void Box(Rect r, GUIContent content) { }
        public static void Box(Rect r, GUIContent content, GUIStyle style) { }
        public static void DrawTexture(Rect r, Texture image) { }
        public static void DrawTexture(Rect r, Texture image, ScaleMode scaleMode) { }
        public static void DrawTexture(Rect r, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
        public static void DrawTexture(Rect r, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
        public static void DrawTextureWithTexCoords(Rect r, Texture image, Rect texCoords) { }
        public static void DrawTextureWithTexCoords(Rect r, Texture image, Rect texCoords, bool alphaBlend) { }

        public static bool Button(Rect r, string text) => Clicked(text);
        public static bool Button(Rect r, string text, GUIStyle style) => Clicked(text);
        public static bool Button(Rect r, Texture image) => Clicked(L(image));
        public static bool Button(Rect r, Texture image, GUIStyle style) => Clicked(L(image));
        public static bool Button(Rect r, GUIContent content) => Clicked(content?.Label);
        public static bool Button(Rect r, GUIContent content, GUIStyle style) => Clicked(content?.Label);
        public static bool RepeatButton(Rect r, string text) => Clicked(text);
        public static bool RepeatButton(Rect r, string text, GUIStyle style) => Clicked(text);
        public static bool RepeatButton(Rect r, Texture image) => Clicked(L(image));
        public static bool RepeatButton(Rect r, Texture image, GUIStyle style) => Clicked(L(image));
        public static bool RepeatButton(Rect r, GUIContent content) => Clicked(content?.Label);
        public static bool RepeatButton(Rect r, GUIContent content, GUIStyle style) => Clicked(content?.Label);
        public static bool Toggle(Rect r, bool value, string text) => Clicked(text) ? !value : value;
        public static bool Toggle(Rect r, bool value, string text, GUIStyle style) => Clicked(text) ? !value : value;
        public static bool Toggle(Rect r, bool value, Texture image) => Clicked(L(image)) ? !value : value;
        public static bool Toggle(Rect r, bool value, Texture image, GUIStyle style) => Clicked(L(image)) ? !value : value;
        public static bool Toggle(Rect r, bool value, GUIContent content) => Clicked(content?.Label) ? !value : value;
        public static bool Toggle(Rect r, bool value, GUIContent content, GUIStyle style) => Clicked(content?.Label) ? !value : value;
        public static int Toolbar(Rect r, int selected, string[] texts) => Pick(selected, texts);
        public static int Toolbar(Rect r, int selected, string[] texts, GUIStyle style) => Pick(selected, texts);
        public static int Toolbar(Rect r, int selected, Texture[] images) => Pick(selected, images.Select(L));
        public static int Toolbar(Rect r, int selected, GUIContent[] contents) => Pick(selected, contents.Select(c => c.Label));
        public static int Toolbar(Rect r, int selected, GUIContent[] contents, GUIStyle style) => Pick(selected, contents.Select(c => c.Label));
        public static int SelectionGrid(Rect r, int selected, string[] texts, int xCount) => Pick(selected, texts);
        public static int SelectionGrid(Rect r, int selected, string[] texts, int xCount, GUIStyle style) => Pick(selected, texts);
        public static int SelectionGrid(Rect r, int selected, GUIContent[] contents, int xCount) => Pick(selected, contents.Select(c => c.Label));
        public static int SelectionGrid(Rect r, int selected, Texture[] images, int xCount) => Pick(selected, images.Select(L));
        public static string TextField(Rect r, string text) => Typed(text);
        public static string TextField(Rect r, string text, int maxLength) => Clip(Typed(text), maxLength);
        public static string TextField(Rect r, string text, GUIStyle style) => Typed(text);
        public static string TextField(Rect r, string text, int maxLength, GUIStyle style) => Clip(Typed(text), maxLength);
        public static string TextArea(Rect r, string text) => Typed(text);
        public static string TextArea(Rect r, string text, GUIStyle style) => Typed(text);
        public static string TextArea(Rect r, string text, int maxLength) => Clip(Typed(text), maxLength);
        public static string PasswordField(Rect r, string password, char maskChar) => Typed(password);
        public static string PasswordField(Rect r, string password, char maskChar, int maxLength) => Clip(Typed(password), maxLength);
        internal static string Clip(string s, int max) => s != null && max > 0 && s.Length > max ? s.Substring(0, max) : s;
        internal static float Slide(float value, float min, float max)
        {
            string name = nextName; nextName = null;
            if (name == null || !queuedText.TryGetValue(name, out var t) || !float.TryParse(t, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f)) return value;
            queuedText.Remove(name);
            changed = true;
            return Mathf.Clamp(f, Mathf.Min(min, max), Mathf.Max(min, max));
        }
        public static float HorizontalSlider(Rect r, float value, float left, float right) => Slide(value, left, right);
        public static float HorizontalSlider(Rect r, float value, float left, float right, GUIStyle slider, GUIStyle thumb) => Slide(value, left, right);
        public static float VerticalSlider(Rect r, float value, float top, float bottom) => Slide(value, top, bottom);
        public static float HorizontalScrollbar(Rect r, float value, float size, float left, float right) => Slide(value, left, right);
        public static float VerticalScrollbar(Rect r, float value, float size, float top, float bottom) => Slide(value, top, bottom);

        public static Rect Window(int id, Rect r, WindowFunction func, string text) { func?.Invoke(id); return r; }
        public static Rect Window(int id, Rect r, WindowFunction func, string text, GUIStyle style) { func?.Invoke(id); return r; }
        public static Rect Window(int id, Rect r, WindowFunction func, Texture image) { func?.Invoke(id); return r; }
        public static Rect Window(int id, Rect r, WindowFunction func, GUIContent content) { func?.Invoke(id); return r; }
        public static Rect Window(int id, Rect r, WindowFunction func, GUIContent content, GUIStyle style) { func?.Invoke(id); return r; }
        public static Rect ModalWindow(int id, Rect r, WindowFunction func, string text) { func?.Invoke(id); return r; }
        public static void DragWindow() { }
        public static void DragWindow(Rect r) { }
        public static void FocusWindow(int id) { }
        public static void BringWindowToFront(int id) { }
        public static void BringWindowToBack(int id) { }
        public static void UnfocusWindow() { }
        public static void BeginGroup(Rect r) { }
        public static void BeginGroup(Rect r, string text) { }
        public static void BeginGroup(Rect r, GUIStyle style) { }
        public static void BeginGroup(Rect r, string text, GUIStyle style) { }
        public static void BeginGroup(Rect r, GUIContent content, GUIStyle style) { }
        public static void EndGroup() { }
        public static Vector2 BeginScrollView(Rect r, Vector2 scrollPosition, Rect viewRect) => scrollPosition;
        public static Vector2 BeginScrollView(Rect r, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical) => scrollPosition;
        public static Vector2 BeginScrollView(Rect r, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar) => scrollPosition;
        public static Vector2 BeginScrollView(Rect r, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar) => scrollPosition;
        public static void EndScrollView() { }
        public static void EndScrollView(bool handleScrollWheel) { }
        public static void ScrollTo(Rect position) { }
        public static void SetNextControlName(string name) => nextName = name;
        public static string GetNameOfFocusedControl() => focused ?? "";
        public static void FocusControl(string name) => focused = name;
    }

    public sealed class GUILayoutOption
    {
        internal readonly string kind;
        internal readonly object value;
        internal GUILayoutOption(string kind, object value) { this.kind = kind; this.value = value; }
    }

    public static class GUILayoutUtility
    {
        static Rect last;
        public static Rect GetRect(float width, float height) => last = new Rect(0, 0, width, height);
        public static Rect GetRect(float width, float height, params GUILayoutOption[] options) => GetRect(width, height);
        public static Rect GetRect(float width, float height, GUIStyle style, params GUILayoutOption[] options) => GetRect(width, height);
        public static Rect GetRect(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { var s = style.CalcSize(content); return GetRect(s.x, s.y); }
        public static Rect GetLastRect() => last;
    }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float w) => new GUILayoutOption("Width", w);
        public static GUILayoutOption Height(float h) => new GUILayoutOption("Height", h);
        public static GUILayoutOption MinWidth(float w) => new GUILayoutOption("MinWidth", w);
        public static GUILayoutOption MaxWidth(float w) => new GUILayoutOption("MaxWidth", w);
        public static GUILayoutOption MinHeight(float h) => new GUILayoutOption("MinHeight", h);
        public static GUILayoutOption MaxHeight(float h) => new GUILayoutOption("MaxHeight", h);
        public static GUILayoutOption ExpandWidth(bool e) => new GUILayoutOption("ExpandWidth", e);
        public static GUILayoutOption ExpandHeight(bool e) => new GUILayoutOption("ExpandHeight", e);

        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void Label(Texture image, params GUILayoutOption[] options) { }
        public static void Label(Texture image, GUIStyle style, params GUILayoutOption[] options) { }
        public static void Label(GUIContent content, params GUILayoutOption[] options) { }
        public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { }
        public static void Box(string text, params GUILayoutOption[] options) { }
        public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void Box(Texture image, params GUILayoutOption[] options) { }
        public static void Box(GUIContent content, params GUILayoutOption[] options) { }
        public static void Box(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) => GUI.Clicked(text);
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Clicked(text);
        public static bool Button(Texture image, params GUILayoutOption[] options) => GUI.Clicked(image != null ? image.name : "");
        public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] options) => GUI.Clicked(image != null ? image.name : "");
        public static bool Button(GUIContent content, params GUILayoutOption[] options) => GUI.Clicked(content?.Label);
        public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) => GUI.Clicked(content?.Label);
        public static bool RepeatButton(string text, params GUILayoutOption[] options) => GUI.Clicked(text);
        public static bool RepeatButton(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Clicked(text);
        public static bool RepeatButton(GUIContent content, params GUILayoutOption[] options) => GUI.Clicked(content?.Label);
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) => GUI.Clicked(text) ? !value : value;
        public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Clicked(text) ? !value : value;
        public static bool Toggle(bool value, Texture image, params GUILayoutOption[] options) => GUI.Clicked(image != null ? image.name : "") ? !value : value;
        public static bool Toggle(bool value, GUIContent content, params GUILayoutOption[] options) => GUI.Clicked(content?.Label) ? !value : value;
        public static bool Toggle(bool value, GUIContent content, GUIStyle style, params GUILayoutOption[] options) => GUI.Clicked(content?.Label) ? !value : value;
        public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options) => GUI.Pick(selected, texts);
        public static int Toolbar(int selected, string[] texts, GUIStyle style, params GUILayoutOption[] options) => GUI.Pick(selected, texts);
        public static int Toolbar(int selected, GUIContent[] contents, params GUILayoutOption[] options) => GUI.Pick(selected, contents.Select(c => c.Label));
        public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options) => GUI.Pick(selected, texts);
        public static int SelectionGrid(int selected, string[] texts, int xCount, GUIStyle style, params GUILayoutOption[] options) => GUI.Pick(selected, texts);
        public static int SelectionGrid(int selected, GUIContent[] contents, int xCount, params GUILayoutOption[] options) => GUI.Pick(selected, contents.Select(c => c.Label));
        public static string TextField(string text, params GUILayoutOption[] options) => GUI.Typed(text);
        public static string TextField(string text, int maxLength, params GUILayoutOption[] options) => GUI.Clip(GUI.Typed(text), maxLength);
        public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Typed(text);
        public static string TextField(string text, int maxLength, GUIStyle style, params GUILayoutOption[] options) => GUI.Clip(GUI.Typed(text), maxLength);
        public static string TextArea(string text, params GUILayoutOption[] options) => GUI.Typed(text);
        public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Typed(text);
        public static string PasswordField(string password, char maskChar, params GUILayoutOption[] options) => GUI.Typed(password);
        public static float HorizontalSlider(float value, float left, float right, params GUILayoutOption[] options) => GUI.Slide(value, left, right);
        public static float VerticalSlider(float value, float top, float bottom, params GUILayoutOption[] options) => GUI.Slide(value, top, bottom);
        public static float HorizontalScrollbar(float value, float size, float left, float right, params GUILayoutOption[] options) => GUI.Slide(value, left, right);
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
        public static void BeginHorizontal(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void BeginHorizontal(Texture image, GUIStyle style, params GUILayoutOption[] options) { }
        public static void BeginHorizontal(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
        public static void BeginVertical(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void BeginVertical(Texture image, GUIStyle style, params GUILayoutOption[] options) { }
        public static void BeginVertical(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginArea(Rect screenRect) { }
        public static void BeginArea(Rect screenRect, string text) { }
        public static void BeginArea(Rect screenRect, Texture image) { }
        public static void BeginArea(Rect screenRect, GUIStyle style) { }
        public static void BeginArea(Rect screenRect, string text, GUIStyle style) { }
        public static void BeginArea(Rect screenRect, GUIContent content, GUIStyle style) { }
        public static void EndArea() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) => scrollPosition;
        public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar, params GUILayoutOption[] options) => scrollPosition;
        public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style) => scrollPosition;
        public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] options) => scrollPosition;
        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar, params GUILayoutOption[] options) => scrollPosition;
        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar, GUIStyle background, params GUILayoutOption[] options) => scrollPosition;
        public static void EndScrollView() { }
        public static Rect Window(int id, Rect r, GUI.WindowFunction func, string text, params GUILayoutOption[] options) { func?.Invoke(id); return r; }
        public static Rect Window(int id, Rect r, GUI.WindowFunction func, string text, GUIStyle style, params GUILayoutOption[] options) { func?.Invoke(id); return r; }
        public static Rect Window(int id, Rect r, GUI.WindowFunction func, GUIContent content, params GUILayoutOption[] options) { func?.Invoke(id); return r; }
    }
}
