// Stand-in for Unity's audio and particle components (the engine is not rebuilt): they keep their values and playing state; no sound or particles are made.
using System;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioClip : Object
    {
        public float length { get; set; }
        public int samples { get; set; }
        public int channels { get; set; } = 2;
        public int frequency { get; set; } = 44100;
        public bool isReadyToPlay => true;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        [NonSerialized] bool playing, paused;
        [NonSerialized] float playStarted;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool ignoreListenerVolume { get; set; }
        public bool ignoreListenerPause { get; set; }
        public float panStereo { get; set; }
        public float pan { get; set; }
        public int priority { get; set; } = 128;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public float dopplerLevel { get; set; } = 1f;
        public AudioRolloffMode rolloffMode { get; set; }
        public float time { get => playing ? (Time.unscaledTime - playStarted) * pitch : 0f; set => playStarted = Time.unscaledTime - value / (pitch == 0 ? 1 : pitch); }
        public bool isPlaying => playing && !paused && (loop || clip == null || clip.length <= 0 || time < clip.length);
        public void Play() { playing = true; paused = false; playStarted = Time.unscaledTime; }
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { if (playing) paused = true; }
        public void UnPause() => paused = false;
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
    }
    public class AudioLowPassFilter : Behaviour
    {
        public float cutoffFrequency { get; set; } = 5000f;
        public float lowpassResonaceQ { get; set; } = 1f;
    }
    public class AudioHighPassFilter : Behaviour { public float cutoffFrequency { get; set; } = 5000f; }
    public class AudioListenerComponent : Behaviour { }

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
        public float startRotation { get; set; }
        public float startDelay { get; set; }
        public Color startColor { get; set; } = Color.white;
        public float gravityModifier { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public int maxParticles { get; set; } = 1000;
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
        public bool IsAlive(bool withChildren) => isPlaying || particleCount > 0;
        public void Emit(int count) => particleCount = Math.Min(maxParticles, particleCount + count);
        public void Simulate(float t) => Simulate(t, true, true);
        public void Simulate(float t, bool withChildren) => Simulate(t, withChildren, true);
        public void Simulate(float t, bool withChildren, bool restart) =>
            Each(withChildren, p => { p.pausedAt = (restart ? 0 : p.Elapsed) + t; p.paused = true; p.playing = true; });
    }
}
