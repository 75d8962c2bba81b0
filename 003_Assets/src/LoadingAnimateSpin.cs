/*
 * Spins the object 720 degrees per real-time second around Z, even while paused.
 */
using UnityEngine;

public class LoadingAnimateSpin : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(0, 0, 720f * Time.unscaledDeltaTime);
    }
}
