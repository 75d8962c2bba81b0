/*
 * Moves this transform's local position to bob or shake a camera, but only while the game is in
 * Play state. It bobs in a wave while the player is on water, shakes for about a second after an
 * obstacle hit, and otherwise rests at zero. The message handlers set the mode, and Update reads
 * it each frame; a hit also vibrates the device when vibration is enabled.
 */
using UnityEngine;
using Assets.Storage;

public class CameraTargetController : MonoBehaviour {
    
    public enum Mode
    {
        Idle,
        WaterBounce,
        Shake
    }

#region Unity Methods
    void Update()
    {
        if (GameManager.Instance.GameState == GameState.Play)
        {
            if (_mode == Mode.WaterBounce)
            {
                float y = Mathf.Sin(Time.time * _frequencyA * Time.timeScale) * _magnitudeA;
                // The second wave's phase itself wobbles slowly, so the sum doesn't repeat like a
                // plain sine; a timeScale of 0 collapses both sines to zero.
                y += Mathf.Sin(Time.time * Time.timeScale * _frequencyB + Mathf.Sin(Time.time * Time.timeScale) * _offsetMagnitude) * _magnituteB;

                transform.localPosition = Vector3.up * y;
            }
            else if (_mode == Mode.Shake)
            {
                if (transform.localPosition != Vector3.zero)
                {
                    transform.localPosition = Vector3.zero;
                }
                else
                {
                    // Alternates each frame between zero and a random offset of up to
                    // ±_shakeStrengh, so the jitter never drifts from the rest point.
                    transform.localPosition += new Vector3(Random.Range(-_shakeStrengh, _shakeStrengh), Random.Range(-_shakeStrengh, _shakeStrengh), 0);
                }
                // The shake lasts about one second of frame time, then Idle puts the position back
                // to zero.
                if (_shakeCurrentTime >= _shakeMaxTime)
                {
                    _mode = Mode.Idle;
                }
                else
                {
                    _shakeCurrentTime += Time.deltaTime;
                }
            }
            else
            {
                if (transform.localPosition != Vector3.zero)
                {
                    transform.localPosition = Vector3.zero;
                }
            }
        }
    }
#endregion

#region Event Listeners
    void OnPlayerStayedOnWater()
    {
        if (_mode != Mode.WaterBounce)
        {
            _mode = Mode.WaterBounce;
        }
    }

    void OnPlayerLeftWater()
    {
        if (_mode != Mode.Idle)
        {
            _mode = Mode.Idle;
        }
    }

    void OnPlayerCollidedWithObstacle(PlayerController.CollisionStrengh collisionStrengh)
    {
        // Every hit restarts the timer, so repeated hits lengthen the shake and the latest
        // strength wins.
        _mode = Mode.Shake;
        _shakeCurrentTime = 0;

		if(GameStorageManager.Instance.Settings.VibrationEnabled){
			Handheld.Vibrate();
		}
		
        // Weak maps to 0.2, Medium to 0.4 and any other value to 0.6.
        if (collisionStrengh == PlayerController.CollisionStrengh.Weak)
        {
            _shakeStrengh = _weakShakeStrengh;
        }
        else if (collisionStrengh == PlayerController.CollisionStrengh.Medium)
        {
            _shakeStrengh = _mediumShakeStrengh;
        }
        else
        {
            _shakeStrengh = _strongShakeStrengh;
        }
	}
#endregion

#region Private Fields
    const float _weakShakeStrengh = 0.2f;
    const float _mediumShakeStrengh = 0.4f;
    const float _strongShakeStrengh = 0.6f;
    Mode _mode = Mode.Idle;

    float _magnitudeA = 0.1f;
    float _magnituteB = 0.2f;
    float _frequencyA = 5f;
    float _frequencyB = 15f;

    float _offsetMagnitude = 0.5f;

    float _shakeStrengh;
    float _shakeCurrentTime = 0;
    float _shakeMaxTime = 1.0f;
#endregion
}
