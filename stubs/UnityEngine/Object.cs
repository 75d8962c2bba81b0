// Stand-in for Unity's UnityEngine.Object (the engine is not rebuilt): identity, destroyed-is-null, Instantiate, Destroy, Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public class Object
    {
        static int nextId;
        internal bool destroyed;
        internal int id = ++nextId;
        string objName = "";

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => objName;
        internal virtual void SetName(string v) => objName = v;
        public HideFlags hideFlags { get; set; }

        internal Object ShallowCopy() { var o = (Object)MemberwiseClone(); o.id = ++nextId; o.destroyed = false; return o; }
        public int GetInstanceID() => id;
        public override int GetHashCode() => id;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static Object Instantiate(Object original) => Cloner.Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
        /// <summary>
        /// The flag is ignored and the object is destroyed either way, while Unity refuses to
        /// destroy an asset unless the flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => DestroyImmediate(obj);
        public static void DestroyObject(Object obj) => Destroy(obj);
        public static void DestroyObject(Object obj, float t) => Destroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // A child object marks its whole root here, while Unity applies DontDestroyOnLoad only
            // to root objects and warns and does nothing for a child.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (var go in Engine.sceneObjects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) list.Add(go);
                foreach (var c in go.components)
                    if (type.IsInstanceOfType(c)) list.Add(c);
            }
            return list.ToArray();
        }
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
    }
}
