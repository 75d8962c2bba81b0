// Stand-in for Unity's animation types (the engine is not rebuilt): Animator keeps parameters and the state set by Play; legacy Animation keeps its playing state. No controller assets, transitions or events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum AnimatorCullingMode { AlwaysAnimate, BasedOnRenderers, CullCompletely }
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips { get; set; } = new AnimationClip[0]; }
    public class Avatar : Object { }

    public class AnimationEvent
    {
        public string functionName { get; set; }
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public string stringParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
        public float time { get; set; }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; }
        public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
        public void AddEvent(AnimationEvent e) => events = events.Concat(new[] { e }).ToArray();
    }

    public struct AnimatorStateInfo
    {
        internal int hash, shortHash, layer;
        internal float normTime, len;
        internal bool loop;
        public int nameHash => hash;
        public int fullPathHash => hash;
        public int shortNameHash => shortHash;
        public float normalizedTime => normTime;
        public float length => len;
        public int tagHash => 0;
        public bool IsName(string name) { int h = Animator.StringToHash(name); return h == hash || h == shortHash; }
        public bool IsTag(string tag) => false;
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        [NonSerialized] readonly Dictionary<int, string> parameterNames = new Dictionary<int, string>();
        [NonSerialized] string state = "";
        [NonSerialized] float stateStart;
        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public Avatar avatar { get; set; }
        public bool applyRootMotion { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        public int layerCount => 1;
        public bool isInitialized => true;
        public string CurrentState => state;

        // Unity hashes state and parameter names with CRC-32.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            return (int)(crc ^ 0xFFFFFFFFu);
        }

        int Key(string name) { int h = StringToHash(name); parameterNames[h] = name; return h; }
        T Get<T>(int id) => parameters.TryGetValue(id, out var v) && v is T t ? t : default;
        public void SetTrigger(string name) => parameters[Key(name)] = true;
        public void SetTrigger(int id) => parameters[id] = true;
        public void ResetTrigger(string name) => parameters[Key(name)] = false;
        public void ResetTrigger(int id) => parameters[id] = false;
        public bool IsTriggerSet(string name) => GetBool(name);
        public void SetBool(string name, bool v) => parameters[Key(name)] = v;
        public void SetBool(int id, bool v) => parameters[id] = v;
        public bool GetBool(string name) => Get<bool>(Key(name));
        public bool GetBool(int id) => Get<bool>(id);
        public void SetFloat(string name, float v) => parameters[Key(name)] = v;
        public void SetFloat(int id, float v) => parameters[id] = v;
        public void SetFloat(string name, float v, float dampTime, float deltaTime) => SetFloat(name, v);
        public float GetFloat(string name) => Get<float>(Key(name));
        public float GetFloat(int id) => Get<float>(id);
        public void SetInteger(string name, int v) => parameters[Key(name)] = v;
        public void SetInteger(int id, int v) => parameters[id] = v;
        public int GetInteger(string name) => Get<int>(Key(name));
        public int GetInteger(int id) => Get<int>(id);

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            int dot = stateName.LastIndexOf('.');
            state = dot >= 0 ? stateName.Substring(dot + 1) : stateName;
            stateStart = Time.time - (float.IsInfinity(normalizedTime) ? 0 : normalizedTime);
        }
        public void CrossFade(string stateName, float transitionDuration) => Play(stateName);
        public void CrossFade(string stateName, float transitionDuration, int layer) => Play(stateName, layer);
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) => Play(stateName, layer, normalizedTime);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo
        {
            hash = StringToHash("Base." + state), shortHash = StringToHash(state), layer = layerIndex, normTime = (Time.time - stateStart) * speed, len = 1f
        };
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
        public bool IsInTransition(int layerIndex) => false;
        public string GetLayerName(int layerIndex) => "Base";
        public float GetLayerWeight(int layerIndex) => 1f;
        public void SetLayerWeight(int layerIndex, float weight) { }
        public void Rebind() { parameters.Clear(); state = ""; }
        public void Update(float deltaTime) { }
        public void StartPlayback() { }
        public void StopPlayback() { }
        public float playbackTime { get; set; }
    }

    public class AnimationState
    {
        internal Animation owner;
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float weight { get; set; } = 1f;
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length => clip != null ? clip.length : 1f;
        public float normalizedTime { get => time / length; set => time = value * length; }
        public int layer { get; set; }
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        [NonSerialized] string playing;
        [NonSerialized] float started;
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool animatePhysics { get; set; }
        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : null;
        public IEnumerator GetEnumerator() => states.Values.ToList().GetEnumerator();
        public void AddClip(AnimationClip c, string newName)
        {
            states[newName] = new AnimationState { owner = this, name = newName, clip = c, wrapMode = c.wrapMode };
            if (clip == null) clip = c;
        }
        public void RemoveClip(string clipName) => states.Remove(clipName);
        public int GetClipCount() => states.Count;
        public bool Play() => Play(clip != null ? clip.name : states.Keys.FirstOrDefault());
        public bool Play(PlayMode mode) => Play();
        public bool Play(string animationName, PlayMode mode) => Play(animationName);
        public bool Play(string animationName)
        {
            if (animationName == null) return false;
            if (!states.ContainsKey(animationName)) states[animationName] = new AnimationState { owner = this, name = animationName, clip = new AnimationClip { name = animationName } };
            playing = animationName;
            started = Time.time;
            var s = states[animationName];
            s.enabled = true; s.time = 0;
            return true;
        }
        public void CrossFade(string animationName) => Play(animationName);
        public void CrossFade(string animationName, float fadeLength) => Play(animationName);
        public AnimationState PlayQueued(string animationName) { if (!isPlaying) Play(animationName); return this[animationName]; }
        public void Stop() { playing = null; foreach (var s in states.Values) s.enabled = false; }
        public void Stop(string name) { if (playing == name) Stop(); }
        public void Rewind() { foreach (var s in states.Values) s.time = 0; }
        public void Rewind(string name) { if (states.TryGetValue(name, out var s)) s.time = 0; }
        public void Sample() { }
        bool Running(string n)
        {
            if (n == null || !states.TryGetValue(n, out var s) || !s.enabled) return false;
            var wm = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
            if (wm == WrapMode.Loop || wm == WrapMode.PingPong || wm == WrapMode.ClampForever) return true;
            return (Time.time - started) * s.speed < s.length;
        }
        public bool isPlaying => Running(playing);
        public bool IsPlaying(string name) => playing == name && Running(name);
    }

    public struct Keyframe
    {
        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
        public Keyframe(float time, float value) : this(time, value, 0, 0) { }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
        public AnimationCurve() : this(new Keyframe[0]) { }
        public WrapMode preWrapMode { get; set; }
        public WrapMode postWrapMode { get; set; }
        public int length => keys.Length;
        public Keyframe this[int i] => keys[i];
        public int AddKey(float time, float value) { keys = keys.Concat(new[] { new Keyframe(time, value) }).OrderBy(k => k.time).ToArray(); return Array.FindIndex(keys, k => k.time == time); }
        public static AnimationCurve Linear(float t0, float v0, float t1, float v1) { float s = (v1 - v0) / (t1 - t0); return new AnimationCurve(new Keyframe(t0, v0, 0, s), new Keyframe(t1, v1, s, 0)); }
        public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
        // Hermite interpolation between keys.
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            if (t >= keys[keys.Length - 1].time) return keys[keys.Length - 1].value;
            int i = 0;
            while (t > keys[i + 1].time) i++;
            Keyframe a = keys[i], b = keys[i + 1];
            float dt = b.time - a.time, u = (t - a.time) / dt, u2 = u * u, u3 = u2 * u;
            return (2 * u3 - 3 * u2 + 1) * a.value + (u3 - 2 * u2 + u) * dt * a.outTangent + (-2 * u3 + 3 * u2) * b.value + (u3 - u2) * dt * b.inTangent;
        }
    }
}
