// Stand-in for Unity's rendering types (the engine is not rebuilt): renderers, materials, sprites, meshes and TextMesh keep their values; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Renderers, materials, meshes and text keep the values set on them, but Renderer.bounds is a
    /// zero-size box at the transform position, so only a SpriteRenderer with a sprite reports any
    /// extent, unlike Unity, where bounds cover the rendered geometry.
    /// </summary>
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextAlignment { Left, Center, Right }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class Shader : Object
    {
        /// <summary>
        /// Find returns a new shader with the given name even when no such shader exists, unlike
        /// Unity, which returns null.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; props = new Dictionary<string, object>(source.props); name = source.name; renderQueue = source.renderQueue; }
        public Material(string contents) { shader = new Shader { name = contents }; }
        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => props.TryGetValue("_MainTex", out var t) ? t as Texture : null; set => props["_MainTex"] = value; }
        public Vector2 mainTextureOffset { get => props.TryGetValue("_MainTex_offset", out var o) ? (Vector2)o : Vector2.zero; set => props["_MainTex_offset"] = value; }
        public void SetColor(string n, Color c) => props[n] = c;
        public Color GetColor(string n) => props.TryGetValue(n, out var v) && v is Color c ? c : Color.white;
        public void SetFloat(string n, float f) => props[n] = f;
        public float GetFloat(string n) => props.TryGetValue(n, out var v) && v is float f ? f : 0f;
        public void SetPass(int pass) { }
    }

    public class Renderer : Component
    {
        Material[] mats;
        [NonSerialized] bool instanced;
        [NonSerialized] internal bool wasVisible;
        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
        /// <summary>
        /// Visibility is worked out on each read from the enabled flag, the active state and
        /// Camera.AnySees, while Unity reports whether some camera actually drew the renderer.
        /// </summary>
        public bool isVisible => enabled && go.activeInHierarchy && Camera.AnySees(bounds, go.layer);
        public Material sharedMaterial { get => sharedMaterials[0]; set => sharedMaterials = new[] { value }; }
        public Material[] sharedMaterials { get => mats ??= new[] { new Material(Shader.Find("Sprites/Default")) { name = "Default" } }; set => mats = value; }
        // The first read of material gives this renderer its own copies, as in Unity.
        public Material material { get { Instance(); return sharedMaterial; } set { sharedMaterial = value; instanced = true; } }
        public Material[] materials { get { Instance(); return sharedMaterials; } set { mats = value; instanced = true; } }
        void Instance()
        {
            if (instanced) return;
            instanced = true;
            var src = sharedMaterials;
            mats = new Material[src.Length];
            for (int i = 0; i < src.Length; i++) mats[i] = src[i] == null ? null : new Material(src[i]) { name = src[i].name + " (Instance)" };
        }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return new Bounds(transform.position, Vector3.zero);
                var b = sprite.bounds;
                var s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(b.center), Vector3.Scale(b.size, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z))));
            }
        }
    }
    public class MeshRenderer : Renderer { }
    public class ParticleSystemRenderer : Renderer { }
    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        /// <summary>
        /// Clear does nothing in this stub, while Unity removes the trail's points.
        /// </summary>
        public void Clear() { }
    }
    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];
        public bool useWorldSpace { get; set; } = true;
        public void SetVertexCount(int count) => Array.Resize(ref points, count);
        public void SetPosition(int index, Vector3 position) => points[index] = position;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
    }
    public class MeshFilter : Component
    {
        Mesh shared;
        [NonSerialized] bool own;
        public Mesh sharedMesh { get => shared; set { shared = value; own = false; } }
        // The first read of mesh gives this filter its own copy, as in Unity.
        public Mesh mesh
        {
            get
            {
                if (!own)
                {
                    var src = shared;
                    shared = new Mesh { name = src != null ? src.name + " Instance" : "", vertices = (Vector3[])(src?.vertices.Clone() ?? new Vector3[0]), triangles = (int[])(src?.triangles.Clone() ?? new int[0]), uv = (Vector2[])(src?.uv.Clone() ?? new Vector2[0]) };
                    own = true;
                }
                return shared;
            }
            set { shared = value; own = true; }
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Bounds bounds => new Bounds(new Vector3((rect.width / 2 - pivot.x) / pixelsPerUnit, (rect.height / 2 - pivot.y) / pixelsPerUnit), new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
    }

    public class Font : Object
    {
        public Material material { get; set; } = new Material(Shader.Find("GUI/Text Shader"));
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public float characterSize { get; set; } = 1f;
        public float lineSpacing { get; set; } = 1f;
        public TextAnchor anchor { get; set; } = TextAnchor.UpperLeft;
        public TextAlignment alignment { get; set; } = TextAlignment.Left;
        public Color color { get; set; } = Color.white;
    }

    public static class GL
    {
        public const int LINES = 1, QUADS = 7;
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Vertex(Vector3 v) { }
        public static void Vertex3(float x, float y, float z) { }
        public static void Color(Color c) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = UnityEngine.Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
