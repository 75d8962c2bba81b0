// Stand-in for Unity's UnityEngine.Resources, TextAsset and PlayerPrefs (the engine is not rebuilt).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Assets come from files under a Resources folder beside the program and from Engine.prefabs;
    /// a Load that finds nothing returns a cached placeholder named after the last path part, not
    /// null as in Unity. PlayerPrefs keep their values in a tab-separated text file under
    /// persistentDataPath, unlike Unity, which uses each platform's own store.
    /// </summary>
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() { data = new byte[0]; }
        internal TextAsset(string name, byte[] data) { this.name = name; this.data = data; }
        public string text => Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
        public byte[] bytes => data;
        public override string ToString() => text;
    }

    public static class Resources
    {
        static readonly string[] textExt = { ".xml", ".txt", ".bytes", ".json", ".csv", ".html", ".htm", ".yaml", "" };
        static readonly Dictionary<(string, Type), Object> placeholders = new Dictionary<(string, Type), Object>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        static TextAsset Text(string path)
        {
            foreach (var ext in textExt)
            {
                var f = Path.Combine(Root, path + ext);
                if (File.Exists(f)) return new TextAsset(Path.GetFileNameWithoutExtension(path), File.ReadAllBytes(f));
            }
            return null;
        }
        static Object Placeholder(string path, Type type)
        {
            if (placeholders.TryGetValue((path, type), out var o) && o) return o;
            string n = path.Split('/').Last();
            if (type == typeof(GameObject)) o = EngineHost.CreateTemplate(n);
            else if (type == typeof(Sprite)) o = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            else if (type == typeof(Texture2D) || type == typeof(Texture)) o = new Texture2D(4, 4);
            else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null) o = (Object)Activator.CreateInstance(type);
            else return null;
            o.name = n;
            return placeholders[(path, type)] = o;
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            if (Engine.prefabs.TryGetValue(path, out var prefab) && prefab && type.IsAssignableFrom(typeof(GameObject))) return prefab;
            // A missing TextAsset still gives null, but a plain Object load falls through to a
            // placeholder GameObject, where Unity returns null.
            if (type == typeof(TextAsset) || type == typeof(Object)) { var t = Text(path); if (t != null || type == typeof(TextAsset)) return t; }
            return Placeholder(path, type == typeof(Object) ? typeof(GameObject) : type);
        }
        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path, Type type)
        {
            var list = new List<Object>();
            string prefix = path.TrimEnd('/') + "/";
            if (type.IsAssignableFrom(typeof(GameObject)))
                list.AddRange(Engine.prefabs.Where(p => p.Value && (path == "" || p.Key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) || p.Key.Equals(path, StringComparison.OrdinalIgnoreCase)))
                    .OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Value));
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                var dir = Path.Combine(Root, path);
                if (Directory.Exists(dir))
                    foreach (var f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                        if (textExt.Contains(Path.GetExtension(f).ToLowerInvariant()))
                            list.Add(new TextAsset(Path.GetFileNameWithoutExtension(f), File.ReadAllBytes(f)));
                var single = Text(path);
                if (single != null) list.Add(single);
            }
            return list.ToArray();
        }
        internal static void Reset() => placeholders.Clear();
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        internal static void Reset() => prefs = null;
        static Dictionary<string, object> P
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var parts = line.Split('\t');
                        if (parts.Length != 3) continue;
                        string key = Unescape(parts[1]), v = Unescape(parts[2]);
                        prefs[key] = parts[0] == "i" ? int.Parse(v) : parts[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
                    }
                return prefs;
            }
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length) { char c = s[++i]; sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c); }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }
        public static void SetInt(string key, int value) => P[key] = value;
        public static void SetFloat(string key, float value) => P[key] = value;
        public static void SetString(string key, string value) => P[key] = value;
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => P.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => P.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => P.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => P.ContainsKey(key);
        public static void DeleteKey(string key) => P.Remove(key);
        public static void DeleteAll() => P.Clear();
        public static void Save()
        {
            var lines = P.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Escape(kv.Key) + "\t" +
                Escape(kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString()));
            File.WriteAllLines(FilePath, lines);
        }
    }
}
