// Stand-in for Unity's Instantiate (the engine is not rebuilt): copies a GameObject hierarchy with its components, serialized fields by reflection, inside references remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Assembly engineAsm = typeof(Object).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = Structure(srcGo, null, map);
            root.name = srcGo.name + "(Clone)";
            var pairs = new List<KeyValuePair<object, object>>(map);
            foreach (var kv in pairs)
                if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)kv.Value, map);
            root.transform.localPosition = pos ?? srcGo.transform.position;
            root.transform.localRotation = rot ?? srcGo.transform.rotation;
            if (!root.isAsset)
            {
                if (root.activeInHierarchy) Engine.ActivateNew(root);
            }
            return (Object)map[original];
        }

        static GameObject Structure(GameObject src, GameObject parent, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            g.SetSelfActive(src.activeSelf);
            map[src] = g;
            if (src.transform is RectTransform) g.ReplaceTransform(new RectTransform { go = g });
            g.transform.CopyValues(src.transform);
            map[src.transform] = g.transform;
            if (parent != null) { g.transform.parentT = parent.transform; parent.transform.children.Add(g.transform); }
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(nc);
                map[c] = nc;
            }
            foreach (var ch in src.transform.children) if (!ch.go.destroyed) Structure(ch.go, g, map);
            return g;
        }

        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var f)) return f;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (fi.IsNotSerialized) continue;
                    if (t.Assembly == engineAsm || (fi.IsPublic || fi.IsDefined(typeof(SerializeField), false)) && !fi.IsInitOnly && Serializable(fi.FieldType))
                        list.Add(fi);
                }
            return fieldCache[type] = list.ToArray();
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            if (t.Assembly == engineAsm) return t.IsValueType || t.IsSerializable;
            if (t.Assembly == typeof(object).Assembly || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.IsSerializable;
        }

        internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            if (src is Behaviour sb) ((Behaviour)dst).SetEnabledRaw(sb.enabled);
            foreach (var f in Fields(src.GetType())) f.SetValue(dst, Value(f.GetValue(src), map));
        }

        static object Value(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            // This map keeps shared references and cycles among plain serializable objects, so two
            // fields that point at one object end up sharing one copy. Unity's serializer copies
            // such objects inline, so each field gets its own copy.
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(Value(a.GetValue(i), map), i);
                return na;
            }
            if (v is Delegate d)
            {
                var parts = d.GetInvocationList();
                Delegate r = null;
                foreach (var p in parts)
                {
                    var target = p.Target != null && map.TryGetValue(p.Target, out var nt) ? nt : p.Target;
                    r = Delegate.Combine(r, target == p.Target ? p : Delegate.CreateDelegate(t, target, p.Method));
                }
                return r;
            }
            if (t.IsValueType && (t.Assembly == typeof(object).Assembly || t.Assembly == engineAsm)) return v;
            if (v is IList list && t.IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (var x in list) nl.Add(Value(x, map));
                return nl;
            }
            if (v is IDictionary dict)
            {
                var nd = (IDictionary)Activator.CreateInstance(t);
                map[v] = nd;
                foreach (DictionaryEntry e in dict) nd[Value(e.Key, map)] = Value(e.Value, map);
                return nd;
            }
            if (t.Assembly == typeof(object).Assembly && !t.IsValueType) return v;
            object copy = RuntimeHelpers.GetUninitializedObject(t);
            if (!t.IsValueType) map[v] = copy;
            // Nested plain objects have every instance field copied unless it is marked
            // NonSerialized, including private fields of any type. Unity applies its field rules
            // here as well, copying only public or SerializeField fields of serializable types.
            for (var bt = t; bt != null && bt != typeof(object) && bt != typeof(ValueType); bt = bt.BaseType)
                foreach (var f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized) f.SetValue(copy, Value(f.GetValue(v), map));
            return copy;
        }
    }
}
