// Stand-in for Unity's audio and particle components (the engine is not rebuilt): they keep their values and playing state; no sound or particles are made.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        [NonSerialized] bool playing;
        [NonSerialized] float playStarted;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying => playing && (loop || clip == null || (Time.unscaledTime - playStarted) * pitch < clip.length);
        public void Play() { playing = true; playStarted = Time.unscaledTime; }
        public void Stop() => playing = false;
    }
    public class AudioLowPassFilter : Behaviour
    {
        public float cutoffFrequency { get; set; } = 5000f;
        public float lowpassResonaceQ { get; set; } = 1f;
    }

    [RequireComponent(typeof(ParticleSystemRenderer))]
    public class ParticleSystem : Component
    {
        [NonSerialized] bool? playing;
        [NonSerialized] bool paused;
        [NonSerialized] float pausedAt, startTime;
        public float emissionRate { get; set; } = 10f;
        public bool enableEmission { get; set; } = true;
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public float playbackSpeed { get; set; } = 1f;
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public int particleCount { get; private set; }
        bool Playing => playing ?? (playOnAwake && gameObject.activeInHierarchy);
        float Elapsed => paused ? pausedAt : (Time.time - startTime) * playbackSpeed;
        public float time { get => Elapsed; set { pausedAt = value; startTime = Time.time - value; } }
        public bool isPlaying => Playing && !paused && (loop || Elapsed < duration + startLifetime);
        public bool isPaused => paused;
        public bool isStopped => !Playing;
        void Each(bool withChildren, Action<ParticleSystem> a)
        {
            a(this);
            if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) a(p);
        }
        public void Play() => Play(true);
        public void Play(bool withChildren) => Each(withChildren, p =>
        {
            if (p.paused) { p.startTime = Time.time - p.pausedAt; p.paused = false; }
            else if (!p.isPlaying) p.startTime = Time.time;
            p.playing = true;
        });
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) => Each(withChildren, p => { p.playing = false; p.paused = false; });
        public void Pause() => Pause(true);
        public void Pause(bool withChildren) => Each(withChildren, p => { if (p.Playing && !p.paused) { p.pausedAt = p.Elapsed; p.paused = true; p.playing = true; } });
        public void Clear() => Clear(true);
        public void Clear(bool withChildren) => Each(withChildren, p => p.particleCount = 0);
        public bool IsAlive() => IsAlive(true);
        /// <summary>
        /// withChildren is ignored here; Unity also counts live child systems.
        /// </summary>
        public bool IsAlive(bool withChildren) => isPlaying || particleCount > 0;
        /// <summary>
        /// Particles here never expire, and only Clear lowers the count; Unity's particles die
        /// after their lifetime.
        /// </summary>
        public void Emit(int count) => particleCount += count;
        public void Simulate(float t) => Simulate(t, true, true);
        public void Simulate(float t, bool withChildren) => Simulate(t, withChildren, true);
        public void Simulate(float t, bool withChildren, bool restart) =>
            Each(withChildren, p => { p.pausedAt = (restart ? 0 : p.Elapsed) + t; p.paused = true; p.playing = true; });
    }
}
