// Stand-in for Unity's UnityEngine.GameObject (the engine is not rebuilt): components, activation, tags, layers, messages, Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        internal bool keepOnLoad;
        bool selfActive = true;
        string goName;
        Transform tr;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, params Type[] components)
        {
            goName = name;
            // Unlike Unity, where each new GameObject joins the scene, one made while a template
            // scope is open is an asset: it stays out of the scene list, and components added to
            // it are not awakened or enabled.
            isAsset = Engine.templateScope > 0;
            bool rect = components != null && components.Contains(typeof(RectTransform));
            tr = rect ? new RectTransform() : new Transform();
            Attach(tr);
            if (!isAsset) Engine.sceneObjects.Add(this);
            if (components != null)
                foreach (var t in components) if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
        }

        internal override string GetName() => goName;
        internal override void SetName(string v) => goName = v;

        public Transform transform => tr;
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => selfActive;
        public bool activeInHierarchy => selfActive && (tr.parent == null || tr.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;
        internal void SetSelfActive(bool v) => selfActive = v;

        public void SetActive(bool value)
        {
            if (value == selfActive) return;
            bool before = activeInHierarchy;
            selfActive = value;
            bool after = activeInHierarchy;
            if (before != after && !isAsset) Engine.ActivationChanged(this, after);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }
        internal void ReplaceTransform(Transform nt)
        {
            nt.CopyFrom(tr);
            components[components.IndexOf(tr)] = nt;
            tr = nt;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var rt in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (rt != null && GetComponent(rt) == null) AddComponent(rt);
            if (type == typeof(RectTransform))
            {
                if (tr is RectTransform) return tr;
                var rtc = new RectTransform();
                rtc.go = this;
                ReplaceTransform(rtc);
                return rtc;
            }
            if (type == typeof(Transform)) return tr;
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (!isAsset && activeInHierarchy) Engine.AwakeAndEnable(c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component[] GetComponents(Type type) => components.Where(type.IsInstanceOfType).ToArray();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        internal IEnumerable<GameObject> SelfAndDescendants(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var child in tr.children.ToArray())
                foreach (var g in child.gameObject.SelfAndDescendants(includeInactive)) yield return g;
        }
        public Component GetComponentInChildren(Type type) => GetComponentsInChildren(type, false).FirstOrDefault();
        public Component GetComponentInChildren(Type type, bool includeInactive) => GetComponentsInChildren(type, includeInactive).FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public Component[] GetComponentsInChildren(Type type) => GetComponentsInChildren(type, false);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) =>
            SelfAndDescendants(includeInactive).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => SelfAndDescendants(includeInactive).SelectMany(g => g.components).OfType<T>().ToArray();
        internal IEnumerable<GameObject> SelfAndAncestors()
        {
            for (var t = tr; t != null; t = t.parent) yield return t.gameObject;
        }
        public Component GetComponentInParent(Type type) => SelfAndAncestors().Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));
        public Component[] GetComponentsInParent(Type type, bool includeInactive = false) =>
            SelfAndAncestors().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
        public T[] GetComponentsInParent<T>(bool includeInactive = false) =>
            SelfAndAncestors().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

        // Unity 4 shortcut properties
        public Renderer renderer => GetComponent<Renderer>();
        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
        public Collider2D collider2D => GetComponent<Collider2D>();
        public Camera camera => GetComponent<Camera>();
        public Animation animation => GetComponent<Animation>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

        public void SendMessage(string methodName) => Messages.Send(this, methodName, Messages.NoArg, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => Messages.Send(this, methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => Messages.Send(this, methodName, Messages.NoArg, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Messages.Send(this, methodName, value, options);
        public void BroadcastMessage(string methodName) => Messages.Broadcast(this, methodName, Messages.NoArg, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, object parameter) => Messages.Broadcast(this, methodName, parameter, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => Messages.Broadcast(this, methodName, Messages.NoArg, options);
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) => Messages.Broadcast(this, methodName, parameter, options);
        public void SendMessageUpwards(string methodName) => Messages.Upwards(this, methodName, Messages.NoArg, SendMessageOptions.RequireReceiver);
        public void SendMessageUpwards(string methodName, object value) => Messages.Upwards(this, methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessageUpwards(string methodName, SendMessageOptions options) => Messages.Upwards(this, methodName, Messages.NoArg, options);
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) => Messages.Upwards(this, methodName, value, options);

        static IEnumerable<GameObject> ActiveScene() => Engine.sceneObjects.Where(g => !g.destroyed && g.activeInHierarchy);
        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                var parts = name.TrimStart('/').Split('/');
                foreach (var g in ActiveScene().Where(g => g.tr.parent == null && g.name == parts[0]))
                {
                    var t = g.tr.Find(string.Join("/", parts.Skip(1)));
                    if (parts.Length == 1) return g;
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return ActiveScene().FirstOrDefault(g => g.name == name);
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// Any tag is accepted here: an unknown one gives null, or an empty array from
        /// FindGameObjectsWithTag, unlike Unity, which throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => ActiveScene().FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => ActiveScene().Where(g => g.tag == tag).ToArray();
    }
}
