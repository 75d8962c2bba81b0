// Stand-in for Unity's UnityEngine.Camera (the engine is not rebuilt): orthographic screen/viewport/world conversions; nothing is rendered.
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        float? fixedAspect;
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.SolidColor;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public Rect pixelRect
        {
            get { var r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); }
            set => rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height);
        }
        public int pixelWidth => (int)pixelRect.width;
        public int pixelHeight => (int)pixelRect.height;
        public float aspect { get => fixedAspect ?? (pixelHeight == 0 ? 1f : pixelRect.width / pixelRect.height); set => fixedAspect = value; }

        public static Camera main => Live().FirstOrDefault(c => c.gameObject.CompareTag("MainCamera"));
        /// <summary>
        /// Falls back to main or the first live camera; Unity gives only the camera being rendered
        /// at that moment, else null.
        /// </summary>
        public static Camera current => main ?? Live().FirstOrDefault();
        public static Camera[] allCameras => Live().ToArray();
        static System.Collections.Generic.IEnumerable<Camera> Live() =>
            Engine.sceneObjects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components).OfType<Camera>().Where(c => c.enabled);

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float hh = orthographic ? orthographicSize : v.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            var local = new Vector3((v.x - 0.5f) * 2f * hh * aspect, (v.y - 0.5f) * 2f * hh, v.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            var local = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            float hh = orthographic ? orthographicSize : local.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            if (hh == 0) hh = 1e-6f;
            return new Vector3(local.x / (2f * hh * aspect) + 0.5f, local.y / (2f * hh) + 0.5f, local.z);
        }
        public Vector3 ViewportToScreenPoint(Vector3 v) { var r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
        public Vector3 ScreenToViewportPoint(Vector3 s) { var r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
        public Vector3 WorldToScreenPoint(Vector3 w) => ViewportToScreenPoint(WorldToViewportPoint(w));
        internal bool Sees(Bounds b, int layer)
        {
            if ((cullingMask & (1 << layer)) == 0) return false;
            var c = transform.position;
            float hh = orthographic ? orthographicSize : Mathf.Abs(b.center.z - c.z) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), hw = hh * aspect;
            return b.max.x >= c.x - hw && b.min.x <= c.x + hw && b.max.y >= c.y - hh && b.min.y <= c.y + hh;
        }
        internal static bool AnySees(Bounds b, int layer) => Live().Any(c => c.Sees(b, layer));
    }
}
