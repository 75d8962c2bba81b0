// Stand-in for the LeanTween tween library (outside code, not rebuilt): a small working tween engine driven by the player loop.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    /// <summary>
    /// Only these curves exist here. The library's LeanTweenType also has in-out curves such as
    /// easeInOutQuad, and sine, circ and back curves.
    /// </summary>
    linear, easeInQuad, easeOutQuad, easeInCubic, easeOutCubic, easeInQuart, easeOutQuart,
    easeInExpo, easeOutExpo, easeOutBounce, easeInOutBounce, easeOutElastic,
    once, clamp, pingPong
}

public static class LeanTween
{
    internal static readonly List<LTDescr> tweens = new List<LTDescr>();
    static LeanTweenRunner runner;
    static int nextId;

    static LTDescr Add(GameObject go, float time, Vector3 from, Vector3 to, Func<Vector3> read, Action<Vector3> apply)
    {
        if (runner == null)
        {
            // The runner is gone after an engine reset: tweens of the old world go with it.
            tweens.Clear();
            var host = new GameObject("~LeanTween");
            UnityEngine.Object.DontDestroyOnLoad(host);
            runner = host.AddComponent<LeanTweenRunner>();
        }
        var d = new LTDescr(++nextId, go, time, from, to, read, apply);
        tweens.Add(d);
        return d;
    }

    public static LTDescr move(GameObject go, Vector3 to, float time)
        => Add(go, time, Vector3.zero, to, () => go.transform.position, v => go.transform.position = v);

    public static LTDescr moveLocal(GameObject go, Vector3 to, float time)
        => Add(go, time, Vector3.zero, to, () => go.transform.localPosition, v => go.transform.localPosition = v);

    public static LTDescr scale(GameObject go, Vector3 to, float time)
        => Add(go, time, Vector3.zero, to, () => go.transform.localScale, v => go.transform.localScale = v);

    public static LTDescr scaleX(GameObject go, float to, float time)
        => Add(go, time, Vector3.zero, new Vector3(to, 0, 0), () => new Vector3(go.transform.localScale.x, 0, 0),
            v => { var s = go.transform.localScale; s.x = v.x; go.transform.localScale = s; });

    public static LTDescr scaleY(GameObject go, float to, float time)
        => Add(go, time, Vector3.zero, new Vector3(to, 0, 0), () => new Vector3(go.transform.localScale.y, 0, 0),
            v => { var s = go.transform.localScale; s.y = v.x; go.transform.localScale = s; });

    public static LTDescr alpha(GameObject go, float to, float time)
    {
        var sr = go.GetComponent<SpriteRenderer>();
        return Add(go, time, Vector3.zero, new Vector3(to, 0, 0), () => new Vector3(sr.color.a, 0, 0),
            v => { var c = sr.color; c.a = v.x; sr.color = c; });
    }

    public static LTDescr value(GameObject go, Action<float> onUpdate, float from, float to, float time)
        => Add(go, time, new Vector3(from, 0, 0), new Vector3(to, 0, 0), null, v => onUpdate(v.x));

    public static LTDescr value(GameObject go, Action<Vector3> onUpdate, Vector3 from, Vector3 to, float time)
        => Add(go, time, from, to, null, onUpdate);

    public static bool isTweening(GameObject go) => tweens.Exists(d => !d.done && d.gameObject == go);

    public static bool isTweening(int uniqueId) => tweens.Exists(d => !d.done && d.uniqueId == uniqueId);

    public static void cancel(GameObject go, int uniqueId)
    {
        foreach (var d in tweens)
            if (d.uniqueId == uniqueId && d.gameObject == go) d.cancel();
    }

    internal static void Step()
    {
        foreach (var d in tweens.ToArray())
            if (!d.done) d.Step();
        tweens.RemoveAll(d => d.done);
    }

    internal static float Ease(LeanTweenType type, float t)
    {
        float u = 1f - t;
        switch (type)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutQuad: return 1f - u * u;
            case LeanTweenType.easeInCubic: return t * t * t;
            case LeanTweenType.easeOutCubic: return 1f - u * u * u;
            case LeanTweenType.easeInQuart: return t * t * t * t;
            case LeanTweenType.easeOutQuart: return 1f - u * u * u * u;
            case LeanTweenType.easeInExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
            case LeanTweenType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
            case LeanTweenType.easeOutBounce: return Bounce(t);
            case LeanTweenType.easeInOutBounce: return t < 0.5f ? (1f - Bounce(1f - 2f * t)) / 2f : (1f + Bounce(2f * t - 1f)) / 2f;
            case LeanTweenType.easeOutElastic:
                if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3))) + 1f;
            default: return t;
        }
    }

    // Falls with gravity and bounces three times, each bounce lower, landing at 1.
    static float Bounce(float t)
    {
        const float k = 7.5625f, d = 2.75f;
        if (t < 1f / d) return k * t * t;
        if (t < 2f / d) { t -= 1.5f / d; return k * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return k * t * t + 0.9375f; }
        t -= 2.625f / d;
        return k * t * t + 0.984375f;
    }
}

// Hidden behaviour whose Update advances every tween once a frame.
public sealed class LeanTweenRunner : MonoBehaviour
{
    void Update() => LeanTween.Step();
}

public class LTDescr
{
    public readonly int uniqueId;
    internal readonly GameObject gameObject;
    internal bool done;
    readonly bool hasTarget;
    readonly float time;
    readonly Func<Vector3> read;
    readonly Action<Vector3> apply;
    Vector3 from, to;
    float passed, delay;
    bool started, unscaled, backwards;
    int passes; // runs still to play (from→to, or one way of a ping-pong); 0: not set (one run); negative: forever
    LeanTweenType ease = LeanTweenType.linear, loop = LeanTweenType.once;
    Action onComplete;
    Action<object> onCompleteObj;
    object onCompleteParam;

    internal LTDescr(int id, GameObject go, float time, Vector3 from, Vector3 to, Func<Vector3> read, Action<Vector3> apply)
    {
        uniqueId = id; gameObject = go; hasTarget = (object)go != null;
        this.time = time; this.from = from; this.to = to; this.read = read; this.apply = apply;
    }

    public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
    public LTDescr setUseEstimatedTime(bool useEstimatedTime) { unscaled = useEstimatedTime; return this; }
    public LTDescr setIgnoreTimeScale(bool ignoreTimeScale) { unscaled = ignoreTimeScale; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnComplete(Action<object> onComplete) { onCompleteObj = onComplete; return this; }
    public LTDescr setOnCompleteParam(object param) { onCompleteParam = param; return this; }

    public LTDescr setRepeat(int repeat)
    {
        passes = repeat;
        if (loop == LeanTweenType.once) loop = LeanTweenType.clamp;
        return this;
    }

    public LTDescr setLoopType(LeanTweenType loopType)
    {
        loop = loopType;
        return this;
    }

    public LTDescr setLoopPingPong()
    {
        loop = LeanTweenType.pingPong;
        if (passes == 0) passes = -1;
        return this;
    }

    public void cancel() => done = true;

    internal void Step()
    {
        if (hasTarget && gameObject == null) { done = true; return; }
        float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f) return;
            dt = -delay;
            delay = 0f;
        }
        if (!started)
        {
            started = true;
            if (read != null) from = read();
        }
        passed += dt;
        float t = time > 0f ? Math.Min(passed / time, 1f) : 1f;
        float r = LeanTween.Ease(ease, t);
        apply(backwards ? to + (from - to) * r : from + (to - from) * r);
        if (t < 1f) return;

        if (passes < 0 || passes > 1)
        {
            if (passes > 0) passes--;
            passed = time > 0f ? passed - time : 0f;
            if (loop == LeanTweenType.pingPong) backwards = !backwards;
            return;
        }
        done = true;
        if (onComplete != null) onComplete();
        if (onCompleteObj != null) onCompleteObj(onCompleteParam);
    }
}
