// Stand-in for Unity's player loop (the engine is not rebuilt): scene lists, Awake/OnEnable/Start/Update order, coroutines, Invoke, Destroy, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal IEnumerator Root;
        internal object wait;
        internal double waitUntil;
        internal int yieldFrame;
        internal bool done;
    }

    internal sealed class InvokeEntry { public MonoBehaviour owner; public string method; public double due; public float rate; }

    internal static class Engine
    {
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
        internal static readonly List<Component> pendingAwake = new List<Component>();
        internal static int templateScope, deferAwake;
        internal static bool inFrame;
        internal static double levelLoadTime;
        internal static Action pendingLoad;
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<string> sceneOrder = new List<string>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);

        // ---- calling scripts ----
        static readonly Dictionary<(Type, string), MethodInfo> noArgCache = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo Method(Type t, string name)
        {
            if (!noArgCache.TryGetValue((t, name), out var m)) noArgCache[(t, name)] = m = Messages.FindMethod(t, name, 0);
            return m;
        }
        internal static bool Has(MonoBehaviour mb, string name) => Method(mb.GetType(), name) != null;
        internal static void Call(MonoBehaviour mb, string name)
        {
            var m = Method(mb.GetType(), name);
            if (m == null) return;
            var r = Invoke(mb, m, null);
            if (r is IEnumerator e && !mb.destroyed) StartCoroutine(mb, e, null);
        }
        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            catch (Exception ex) { Debug.LogException(ex); }
            return null;
        }
        internal static void Guard(Action a)
        {
            try { a(); } catch (Exception ex) { Debug.LogException(ex); }
        }

        // ---- life cycle ----
        internal static void AwakeAndEnable(Component c)
        {
            if (c.awoken || c.destroyed) return;
            if (deferAwake > 0) { pendingAwake.Add(c); return; }
            c.awoken = true;
            if (!(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            Call(mb, "Awake");
            if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }
        internal static void FlushPendingAwake()
        {
            var list = pendingAwake.ToArray();
            pendingAwake.Clear();
            foreach (var c in list)
                if (!c.destroyed && !c.go.isAsset && c.go.activeInHierarchy) AwakeAndEnable(c);
        }
        internal static void ActivateNew(GameObject root)
        {
            foreach (var g in root.SelfAndDescendants(false).ToArray())
                foreach (var c in g.components.ToArray())
                    if (!g.destroyed && g.activeInHierarchy) AwakeAndEnable(c);
        }
        internal static void ActivationChanged(GameObject g, bool active)
        {
            var objs = new List<GameObject>();
            Collect(g, objs, true);
            foreach (var o in objs)
                foreach (var c in o.components.ToArray())
                {
                    if (c.destroyed) continue;
                    if (active)
                    {
                        if (!o.activeInHierarchy) continue;
                        if (!c.awoken) AwakeAndEnable(c);
                        else if (c is MonoBehaviour mb && mb.enabled) Call(mb, "OnEnable");
                    }
                    else if (c.awoken && c is MonoBehaviour mb)
                    {
                        if (mb.enabled) Call(mb, "OnDisable");
                        mb.StopAllCoroutines();
                    }
                }
        }
        static void Collect(GameObject g, List<GameObject> into, bool top)
        {
            if (!top && !g.activeSelf) return;
            into.Add(g);
            foreach (var ch in g.transform.children.ToArray()) Collect(ch.gameObject, into, false);
        }
        internal static void EnabledChanged(Behaviour b, bool on)
        {
            if (b is MonoBehaviour mb) Call(mb, on ? "OnEnable" : "OnDisable");
        }
        internal static void MakeAsset(GameObject g)
        {
            foreach (var o in g.SelfAndDescendants(true).ToArray())
            {
                o.isAsset = true;
                sceneObjects.Remove(o);
                foreach (var c in o.components) if (c is MonoBehaviour mb) behaviours.Remove(mb);
            }
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object o, float t) => destroyQueue.Add((o, t > 0 ? Time.t + t : double.NegativeInfinity));
        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is GameObject g)
            {
                var all = g.SelfAndDescendants(true).ToArray();
                foreach (var x in all)
                    foreach (var c in x.components.ToArray()) Teardown(c, x.activeInHierarchy);
                foreach (var x in all) { x.destroyed = true; sceneObjects.Remove(x); }
                g.transform.parentT?.children.Remove(g.transform);
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c)
            {
                Teardown(c, c.go.activeInHierarchy);
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }
        static void Teardown(Component c, bool active)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb && c.awoken)
            {
                if (active && mb.enabled) Call(mb, "OnDisable");
                Call(mb, "OnDestroy");
                mb.StopAllCoroutines();
                invokes.RemoveAll(i => i.owner == mb);
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }
        static void ProcessDestroys()
        {
            var now = destroyQueue.Where(d => d.due <= Time.t + 1e-6).ToList();
            destroyQueue.RemoveAll(d => d.due <= Time.t + 1e-6);
            foreach (var d in now) DestroyNow(d.obj);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator e, string name)
        {
            if (e == null) return null;
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, methodName = name, Root = e };
            c.stack.Push(e);
            mb.coroutines.Add(c);
            coroutines.Add(c);
            Advance(c);
            return c;
        }
        internal static void StopCoroutine(Coroutine c)
        {
            if (c.done) return;
            c.done = true;
            coroutines.Remove(c);
            c.owner?.coroutines.Remove(c);
        }
        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); StopCoroutine(c); return; }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { StopCoroutine(c); return; }
                    continue;
                }
                var v = top.Current;
                if (v is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = v;
                c.yieldFrame = Time.frames;
                if (v is WaitForSeconds w) c.waitUntil = Time.t + w.seconds;
                return;
            }
        }
        static bool Ready(Coroutine c, int phase)
        {
            var w = c.wait;
            if (w is WaitForEndOfFrame) return phase == 2;
            if (phase == 2) return false;
            if (w is WaitForFixedUpdate) return phase == 0 && Time.frames > c.yieldFrame;
            if (phase == 0) return false;
            if (w is Coroutine co) return co.done;
            if (w is AsyncOperation ao) return ao.isDone;
            if (w is WWW www) return www.isDone;
            if (Time.frames <= c.yieldFrame) return false;
            if (w is WaitForSeconds) return Time.t + 1e-6 >= c.waitUntil;
            return true;
        }
        static void ResumeCoroutines(int phase)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed) { StopCoroutine(c); continue; }
                if (!c.owner.gameObject.activeInHierarchy) continue;
                if (Ready(c, phase)) Advance(c);
            }
        }

        // ---- invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
        {
            if (Method(mb.GetType(), method) == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called."); return; }
            invokes.Add(new InvokeEntry { owner = mb, method = method, due = Time.t + time, rate = rate });
        }
        static void ProcessInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (!invokes.Contains(i)) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (Time.t + 1e-6 < i.due) continue;
                if (i.rate >= 0) i.due += Math.Max(i.rate, 1e-4); else invokes.Remove(i);
                Call(i.owner, i.method);
            }
        }

        // ---- frame ----
        static IEnumerable<MonoBehaviour> Live() => behaviours.ToArray().Where(b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy);
        static void RunStarts()
        {
            foreach (var b in Live())
                if (!b.started) { b.started = true; Call(b, "Start"); }
        }
        static void Each(string method)
        {
            foreach (var b in Live())
                if (b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy && Has(b, method)) Call(b, method);
        }
        static void Visibility()
        {
            var seen = new HashSet<GameObject>();
            foreach (var b in Live())
            {
                if (!seen.Add(b.gameObject) || !(Has(b, "OnBecameVisible") || Has(b, "OnBecameInvisible"))) continue;
                var r = b.GetComponent<Renderer>();
                if (r == null) continue;
                bool v = r.isVisible;
                if (v == r.wasVisible) continue;
                r.wasVisible = v;
                foreach (var c in b.gameObject.components.ToArray())
                    if (c is MonoBehaviour m && !m.destroyed && m.enabled) Call(m, v ? "OnBecameVisible" : "OnBecameInvisible");
            }
        }
        internal static void Frame(float dt)
        {
            inFrame = true;
            Time.unscaledDt = dt;
            Time.dt = Math.Min(dt, Time.maximumDeltaTime) * Time.scale;
            // In this stub, smoothDeltaTime simply equals deltaTime. Unity smooths it over recent
            // frames.
            Time.smoothDt = Time.dt;
            Time.t += Time.dt;
            Time.unscaledT += dt;
            Time.realT += dt;
            Time.frames++;
            Input.BeginFrame();
            WWW.SettleFresh();
            RunStarts();
            while (Time.fixedT + Time.fixedDt <= Time.t + 1e-6)
            {
                Time.fixedT += Time.fixedDt;
                Time.inFixed = true;
                Each("FixedUpdate");
                Physics2D.Step(Time.fixedDt);
                Time.inFixed = false;
                ResumeCoroutines(0);
            }
            RunStarts();
            Each("Update");
            ProcessInvokes();
            ResumeCoroutines(1);
            Each("LateUpdate");
            Visibility();
            foreach (var b in Live())
                if (b.started && Has(b, "OnPostRender") && b.GetComponent<Camera>() is Camera cam && cam.enabled) Call(b, "OnPostRender");
            GUI.BeginFrame();
            Each("OnGUI");
            GUI.EndFrame();
            ResumeCoroutines(2);
            // Scheduled destroys run only here, after the visibility, OnPostRender and OnGUI calls
            // and the end-of-frame coroutines, so an object destroyed earlier in the frame still
            // receives those calls. Unity finishes such destruction before rendering, so it would
            // not make them.
            ProcessDestroys();
            inFrame = false;
            if (pendingLoad != null) { var l = pendingLoad; pendingLoad = null; l(); }
        }

        // ---- scenes ----
        static int loading;
        internal static void LoadScene(string name, bool additive)
        {
            if (!scenes.TryGetValue(name, out var build)) { Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings."); return; }
            loading++;
            if (!additive)
            {
                foreach (var g in sceneObjects.ToArray())
                    if (!g.destroyed && g.transform.parent == null && !g.keepOnLoad) DestroyNow(g);
                Application.loadedLevelName = name;
                levelLoadTime = Time.t;
            }
            BuildScene(build);
            if (!additive)
                foreach (var b in behaviours.ToArray())
                    if (!b.destroyed && b.gameObject.activeInHierarchy)
                    {
                        var m = Messages.FindMethod(b.GetType(), "OnLevelWasLoaded", 1);
                        if (m != null) Invoke(b, m, new object[] { Application.loadedLevel });
                    }
            loading--;
            // a load asked for while this one was being built runs after it, as at the end of a frame
            if (loading == 0 && !inFrame && pendingLoad != null) { var l = pendingLoad; pendingLoad = null; l(); }
        }
        internal static void BuildScene(Action build)
        {
            deferAwake++;
            try { Guard(build); }
            finally { deferAwake--; }
            if (deferAwake == 0) FlushPendingAwake();
        }
        internal static void RequestLoad(string name, bool additive, AsyncOperation op)
        {
            Action a = () => { LoadScene(name, additive); if (op != null) op.isDone = true; };
            if (inFrame || loading > 0) pendingLoad += a; else a();
        }

        internal static void Broadcast(string method, object arg)
        {
            foreach (var b in behaviours.ToArray())
            {
                if (b.destroyed || !b.gameObject.activeInHierarchy) continue;
                var m = Messages.FindMethod(b.GetType(), method, 1) ?? Messages.FindMethod(b.GetType(), method, 0);
                if (m != null) Invoke(b, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
        }

        internal static void Reset()
        {
            foreach (var g in sceneObjects.ToArray()) if (!g.destroyed && g.transform.parent == null) DestroyNow(g);
            sceneObjects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); pendingAwake.Clear();
            templateScope = deferAwake = loading = 0; inFrame = false; levelLoadTime = 0; pendingLoad = null;
            scenes.Clear(); sceneOrder.Clear(); prefabs.Clear();
        }
    }

    internal static class Messages
    {
        internal static readonly object NoArg = new object();
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
        internal static MethodInfo[] Candidates(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var list)) return list;
            var found = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition
                        && !found.Any(f => f.GetBaseDefinition() == m.GetBaseDefinition() || SameParams(f, m)))
                        found.Add(m);
            return cache[(type, name)] = found.ToArray();
        }
        static bool SameParams(MethodInfo a, MethodInfo b) =>
            a.GetParameters().Select(p => p.ParameterType).SequenceEqual(b.GetParameters().Select(p => p.ParameterType));
        internal static MethodInfo FindMethod(Type type, string name, int paramCount) =>
            Candidates(type, name).FirstOrDefault(m => m.GetParameters().Length == paramCount);
        static bool Accepts(Type p, object v)
        {
            if (v == null) return !p.IsValueType || Nullable.GetUnderlyingType(p) != null;
            return p.IsInstanceOfType(v);
        }
        // Calls the method on every script of g; returns true if one had a method of that name.
        internal static bool Deliver(GameObject g, string name, object value)
        {
            bool any = false;
            foreach (var c in g.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.destroyed) continue;
                var cands = Candidates(mb.GetType(), name);
                if (cands.Length == 0) continue;
                any = true;
                MethodInfo m;
                object[] args = null;
                if (value == NoArg)
                {
                    m = cands.FirstOrDefault(x => x.GetParameters().Length == 0);
                    if (m == null)
                    {
                        Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + "\nCalling function " + name + " with no parameters but the function requires 1.");
                        continue;
                    }
                }
                else
                {
                    m = cands.FirstOrDefault(x => x.GetParameters().Length == 1 && Accepts(x.GetParameters()[0].ParameterType, value));
                    if (m != null) args = new[] { value };
                    else m = cands.FirstOrDefault(x => x.GetParameters().Length == 0);
                    if (m == null)
                    {
                        Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + "\nCalling function " + name + " with the wrong type of argument (" + value?.GetType().Name + ").");
                        continue;
                    }
                }
                var r = Engine.Invoke(mb, m, args);
                if (r is IEnumerator e && !mb.destroyed && mb.gameObject.activeInHierarchy) Engine.StartCoroutine(mb, e, null);
            }
            return any;
        }
        static void NoReceiver(string name, SendMessageOptions o, bool any)
        {
            if (!any && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }
        internal static void Send(GameObject g, string name, object value, SendMessageOptions o)
        {
            if (!g.activeInHierarchy) return;
            NoReceiver(name, o, Deliver(g, name, value));
        }
        internal static void Broadcast(GameObject g, string name, object value, SendMessageOptions o)
        {
            bool any = false;
            foreach (var x in g.SelfAndDescendants(false).ToArray()) any |= Deliver(x, name, value);
            NoReceiver(name, o, any);
        }
        internal static void Upwards(GameObject g, string name, object value, SendMessageOptions o)
        {
            bool any = false;
            foreach (var x in g.SelfAndAncestors().ToArray()) if (x.activeInHierarchy) any |= Deliver(x, name, value);
            NoReceiver(name, o, any);
        }
    }
}
