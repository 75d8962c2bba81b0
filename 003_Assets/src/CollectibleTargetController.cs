/*
 * Stores a circle's radius and center plus an enabled flag set true on Awake.
 */
using UnityEngine;

public class CollectibleTargetController : MonoBehaviour
{
    public float radius;
    public Vector2 center;

    [HideInInspector]
    public bool isEnabled;

    // Use this for initialization
    void Awake()
    {
        isEnabled = true;
    }
}
