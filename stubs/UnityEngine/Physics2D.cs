// Stand-in for Unity's 2D physics (the engine is not rebuilt): bodies keep values and move by velocity and gravity; queries test box and circle colliders (no rotation).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public bool fixedAngle { get; set; }
        public bool simulated { get; set; } = true;
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        /// <summary>
        /// Reads back the transform's Euler z, which lies in [0, 360), so a body turned past a full
        /// circle reports the wrapped angle, while Unity's Rigidbody2D.rotation keeps the unwrapped
        /// angle.
        /// </summary>
        public float rotation { get => transform.eulerAngles.z; set { var e = transform.eulerAngles; transform.eulerAngles = new Vector3(e.x, e.y, value); } }
        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (isKinematic) return;
            // Force mode changes velocity at once by force/mass times fixedDeltaTime, so the new
            // velocity is readable before any step, while Unity gathers forces and applies them
            // during the next physics step.
            velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
        }
        internal void Step(float dt)
        {
            // Kinematic bodies stand still here, while in Unity a kinematic body still moves by
            // its velocity, though forces and gravity do not act on it.
            if (isKinematic || !simulated) return;
            velocity += Physics2D.gravity * gravityScale * dt;
            if (drag > 0) velocity *= 1f / (1f + drag * dt);
            // The transform moves with no collision test, so bodies pass through colliders and
            // nothing here sends OnCollision or OnTrigger messages, unlike Unity's solver.
            transform.position += (Vector3)(velocity * dt);
            if (!fixedAngle && angularVelocity != 0)
            {
                if (angularDrag > 0) angularVelocity *= 1f / (1f + angularDrag * dt);
                rotation += angularVelocity * dt;
            }
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal Vector2 WorldCenter => transform.TransformPoint(offset);
        internal Vector2 AbsScale { get { var s = transform.lossyScale; return new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
        internal virtual Vector2 HalfExtents => Vector2.zero;
        public virtual Bounds bounds => new Bounds(new Vector3(WorldCenter.x, WorldCenter.y, transform.position.z), HalfExtents * 2f);
        public virtual bool OverlapPoint(Vector2 p) { var c = WorldCenter; var e = HalfExtents; return Mathf.Abs(p.x - c.x) <= e.x && Mathf.Abs(p.y - c.y) <= e.y; }
        internal virtual Vector2 Closest(Vector2 p) { var c = WorldCenter; var e = HalfExtents; return new Vector2(Mathf.Clamp(p.x, c.x - e.x, c.x + e.x), Mathf.Clamp(p.y, c.y - e.y, c.y + e.y)); }
        // Entry distance along a unit direction (0 when the origin is inside), or -1 for a miss.
        internal virtual float Ray(Vector2 o, Vector2 d, out Vector2 normal)
        {
            normal = Vector2.zero;
            var c = WorldCenter; var e = HalfExtents;
            float tmin = 0, tmax = float.PositiveInfinity;
            for (int i = 0; i < 2; i++)
            {
                float lo = c[i] - e[i], hi = c[i] + e[i];
                if (Mathf.Abs(d[i]) < 1e-9f) { if (o[i] < lo || o[i] > hi) return -1; continue; }
                float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
                var n = Vector2.zero; n[i] = -1;
                if (t1 > t2) { var tt = t1; t1 = t2; t2 = tt; n[i] = 1; }
                if (t1 > tmin) { tmin = t1; normal = n; }
                tmax = Mathf.Min(tmax, t2);
                if (tmin > tmax) return -1;
            }
            return tmin;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public Vector2 center { get => offset; set => offset = value; }
        internal override Vector2 HalfExtents => Vector2.Scale(size, AbsScale) * 0.5f;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        public Vector2 center { get => offset; set => offset = value; }
        internal float WorldRadius => radius * Mathf.Max(AbsScale.x, AbsScale.y);
        internal override Vector2 HalfExtents => new Vector2(WorldRadius, WorldRadius);
        public override bool OverlapPoint(Vector2 p) => (p - WorldCenter).sqrMagnitude <= WorldRadius * WorldRadius;
        internal override Vector2 Closest(Vector2 p) { var c = WorldCenter; var d = p - c; return d.magnitude <= WorldRadius ? p : c + d.normalized * WorldRadius; }
        internal override float Ray(Vector2 o, Vector2 d, out Vector2 normal)
        {
            var c = WorldCenter; float r = WorldRadius;
            var m = o - c;
            normal = Vector2.zero;
            if (m.sqrMagnitude <= r * r) return 0;
            float b = Vector2.Dot(m, d), cc = m.sqrMagnitude - r * r;
            if (b > 0) return -1;
            float disc = b * b - cc;
            if (disc < 0) return -1;
            float t = -b - Mathf.Sqrt(disc);
            normal = (o + d * t - c).normalized;
            return t;
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public Collider2D collider { get; set; }
        public Collider2D otherCollider { get; set; }
    }

    // Made by the host or a test to deliver OnCollision*2D (contacts are not simulated).
    public class Collision2D
    {
        public Collision2D() { }
        public Collision2D(Collider2D collider) { this.collider = collider; }
        public Collider2D collider { get; set; }
        public Rigidbody2D rigidbody => collider != null ? collider.attachedRigidbody : null;
        // The incoming object is the body's when the collider has one, else the collider's.
        public Transform transform => rigidbody != null ? rigidbody.transform : collider != null ? collider.transform : null;
        public GameObject gameObject => transform != null ? transform.gameObject : null;
        public ContactPoint2D[] contacts { get; set; } = new ContactPoint2D[0];
        public Vector2 relativeVelocity { get; set; }
        public bool enabled { get; set; } = true;
    }

    public struct RaycastHit2D
    {
        public Vector2 centroid { get; set; }
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public float distance { get; set; }
        public float fraction { get; set; }
        public Collider2D collider { get; set; }
        public Rigidbody2D rigidbody => collider != null ? collider.attachedRigidbody : null;
        public Transform transform => collider != null ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5, AllLayers = -1;
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
        public static bool raycastsHitTriggers { get; set; } = true;
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() { gravity = new Vector2(0, -9.81f); raycastsHitTriggers = true; ignored.Clear(); }
        internal static void Step(float dt)
        {
            foreach (var g in Engine.sceneObjects.ToArray())
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (var c in g.components) if (c is Rigidbody2D rb) rb.Step(dt);
        }

        public static void IgnoreCollision(Collider2D a, Collider2D b) => IgnoreCollision(a, b, true);
        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore)
        {
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); } else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }
        public static bool GetIgnoreCollision(Collider2D a, Collider2D b) => ignored.Contains((a, b));
        static IEnumerable<Collider2D> Colliders(int mask, float minDepth, float maxDepth, bool isRay)
        {
            foreach (var g in Engine.sceneObjects.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy || (mask & (1 << g.layer)) == 0) continue;
                float z = g.transform.position.z;
                if (z < minDepth || z > maxDepth) continue;
                foreach (var c in g.components)
                    if (c is Collider2D col && col.enabled && (col is BoxCollider2D || col is CircleCollider2D) && (!col.isTrigger || raycastsHitTriggers)) yield return col;
            }
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => Raycast(origin, direction, distance, DefaultRaycastLayers);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity) =>
            RaycastAll(origin, direction, distance, layerMask, minDepth, maxDepth).FirstOrDefault();
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            var hits = new List<RaycastHit2D>();
            var d = direction.normalized;
            bool point = d == Vector2.zero;
            foreach (var c in Colliders(layerMask, minDepth, maxDepth, true))
            {
                if (point)
                {
                    if (c.OverlapPoint(origin)) hits.Add(new RaycastHit2D { collider = c, point = origin, centroid = origin });
                    continue;
                }
                float t = c.Ray(origin, d, out var n);
                if (t < 0 || t > distance) continue;
                var p = origin + d * t;
                hits.Add(new RaycastHit2D { collider = c, point = p, centroid = p, normal = t == 0 ? -d : n, distance = t, fraction = float.IsInfinity(distance) ? 0 : t / distance });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity) =>
            Colliders(layerMask, minDepth, maxDepth, false).Select(c => (c, d: (c.Closest(point) - point).magnitude)).Where(x => x.d <= radius)
                .OrderBy(x => x.d).Select(x => x.c).ToArray();
        public static Collider2D[] OverlapAreaAll(Vector2 a, Vector2 b, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            var min = Vector2.Min(a, b); var max = Vector2.Max(a, b); var mid = (min + max) * 0.5f;
            return Colliders(layerMask, minDepth, maxDepth, false).Where(c =>
            {
                var p = c.Closest(mid);
                var q = new Vector2(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y));
                return c.OverlapPoint(q);
            }).OrderBy(c => (c.WorldCenter - mid).sqrMagnitude).ToArray();
        }
        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity) =>
            Colliders(layerMask, minDepth, maxDepth, false).Where(c => c.OverlapPoint(point)).OrderBy(c => (c.WorldCenter - point).sqrMagnitude).ToArray();
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity) =>
            OverlapPointAll(point, layerMask, minDepth, maxDepth).FirstOrDefault();
    }
}
