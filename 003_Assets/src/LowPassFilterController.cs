/*
 * Keeps an AudioLowPassFilter fully open and eases it toward target values while switched on, and
 * back when switched off.
 */
using UnityEngine;

public class LowPassFilterController : MonoBehaviour {
    [Header("Values the filter will have during Woody's dive. Obs.: when not in a dive, the filter will be disabled.")]
    [Range(0f, 22000f)]
    [Tooltip("The cutoff frequency the filter will have while Woody is underwater.")]
    public float targetCutoffFrequency;

    [Range(1f, 10f)]
    [Tooltip("The low pass resonance Q the filter will have while Woody is underwater.")]
    public float targetLowpassResonanceQ;

    [Header("Properties used for animating the values in the filter.")]
    [Range(0f, 5f)]
    [Tooltip("The time it will take to animate the values towards the target.")]
    public float animationTime;

    [Tooltip("Will the animation be smooth or linear?")]
    public bool smooth;

    private AudioLowPassFilter _filter;
    private bool _isFilterOn;
    private float _timeControl;
    private int _maxCutoffFrequency = 22000;
    private int _minLowpassResonanceQ = 1;

    void Awake() {
        _filter = GetComponent<AudioLowPassFilter>();
        // The filter starts at its widest cutoff and lowest resonance, so nothing is filtered
        // before the first activation.
        _filter.cutoffFrequency = _maxCutoffFrequency;
        _filter.lowpassResonaceQ = _minLowpassResonanceQ;
    }

    /// <summary>
    /// Activates or deactivates the low pass filter and records the time this has been called so that the animation 
    /// can be done properly.
    /// </summary>
    /// <param name="active">The indication if the filter should be active or not.</param>
    private void OnActivateLowpassFilter(bool active) {
        _isFilterOn = active;
        // Real time is used, so the animation is unaffected by Time.timeScale.
        _timeControl = Time.realtimeSinceStartup;
    }
    
    void Update() {
        float destinationCFrequency = _isFilterOn ? targetCutoffFrequency : _maxCutoffFrequency;
        float destinationLowpassRQ = _isFilterOn ? targetLowpassResonanceQ : _minLowpassResonanceQ;
        // Step grows from 0 and reaches 1 after animationTime seconds. Lerp and SmoothStep clamp
        // it, so values then sit on the destination. Because each frame interpolates from the
        // current value, the approach is faster than the step alone suggests. For example, with
        // animationTime 0.5, at 0.25 seconds a 22000 Hz cutoff heading to 1000 jumps to 11500 in
        // that frame.
        float step = (Time.realtimeSinceStartup - _timeControl) / animationTime;

        if (smooth) {
            _filter.cutoffFrequency = Mathf.SmoothStep(_filter.cutoffFrequency, destinationCFrequency, step);
            _filter.lowpassResonaceQ = Mathf.SmoothStep(_filter.lowpassResonaceQ, destinationLowpassRQ, step);
        }
        else {
            _filter.cutoffFrequency = Mathf.Lerp(_filter.cutoffFrequency, destinationCFrequency, step);
            _filter.lowpassResonaceQ = Mathf.Lerp(_filter.lowpassResonaceQ, destinationLowpassRQ, step);
        }
    }
}
