// Stand-in for Unity's animation types (the engine is not rebuilt): Animator keeps parameters and the state set by Play; legacy Animation keeps its states. No controller assets, transitions or events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal int hash, shortHash;
        internal float normTime;
        public int nameHash => hash;
        public float normalizedTime => normTime;
        /// <summary>
        /// Fixed at one second in this stub; Unity gives the length of the state's clip.
        /// </summary>
        public float length => 1f;
        public bool IsName(string name) { int h = Animator.StringToHash(name); return h == hash || h == shortHash; }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        [NonSerialized] string state = "";
        [NonSerialized] float stateStart;
        public float speed { get; set; } = 1f;
        public string CurrentState => state;

        // Unity hashes state and parameter names; CRC-32 here.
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

        T Get<T>(int id) => parameters.TryGetValue(id, out var v) && v is T t ? t : default;
        public void SetTrigger(string name) => parameters[StringToHash(name)] = true;
        public void SetTrigger(int id) => parameters[id] = true;
        public void ResetTrigger(string name) => parameters[StringToHash(name)] = false;
        public void ResetTrigger(int id) => parameters[id] = false;
        public void SetBool(string name, bool v) => parameters[StringToHash(name)] = v;
        public void SetBool(int id, bool v) => parameters[id] = v;
        public bool GetBool(string name) => Get<bool>(StringToHash(name));
        public bool GetBool(int id) => Get<bool>(id);
        public void SetFloat(string name, float v) => parameters[StringToHash(name)] = v;
        public void SetFloat(int id, float v) => parameters[id] = v;
        public float GetFloat(string name) => Get<float>(StringToHash(name));
        public float GetFloat(int id) => Get<float>(id);
        public void SetInteger(string name, int v) => parameters[StringToHash(name)] = v;
        public int GetInteger(string name) => Get<int>(StringToHash(name));

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);
        /// <summary>
        /// layer is ignored here; since every state lasts one second, normalizedTime also counts as
        /// seconds since Play.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            int dot = stateName.LastIndexOf('.');
            state = dot >= 0 ? stateName.Substring(dot + 1) : stateName;
            stateStart = Time.time - (float.IsInfinity(normalizedTime) ? 0 : normalizedTime);
        }
        /// <summary>
        /// layerIndex is ignored, unlike Unity, which reports the state of the layer asked for.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo
        {
            hash = StringToHash("Base." + state), shortHash = StringToHash(state), normTime = (Time.time - stateStart) * speed
        };
        public void StopPlayback() { }
    }

    public class AnimationState
    {
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float weight { get; set; } = 1f;
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length => clip != null ? clip.length : 1f;
        public float normalizedTime { get => time / length; set => time = value * length; }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        [NonSerialized] string playing;
        public AnimationClip clip { get; set; }
        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : null;
        public void AddClip(AnimationClip c, string newName)
        {
            states[newName] = new AnimationState { name = newName, clip = c, wrapMode = c.wrapMode };
            if (clip == null) clip = c;
        }
        /// <summary>
        /// Other states stay enabled here; Unity's Play by default stops the other animations in
        /// the same layer.
        /// </summary>
        public bool Play(string animationName)
        {
            if (!states.TryGetValue(animationName, out var s)) return false;
            playing = animationName;
            s.enabled = true; s.time = 0;
            return true;
        }
        public void Stop() { playing = null; foreach (var s in states.Values) s.enabled = false; }
        public bool isPlaying => playing != null && states[playing].enabled;
        public bool IsPlaying(string name) => playing == name && isPlaying;
    }
}
