/*
 * Static pass-through to Unity's Input mouse-button queries, giving one place to read button down,
 * up and held state.
 */
using UnityEngine;

public class GameInput : MonoBehaviour {

    public static bool GetMouseButtonDown(int mouseKey)
    {
        return Input.GetMouseButtonDown(mouseKey);
    }

    public static bool GetMouseButtonUp(int mouseKey)
    {
        return Input.GetMouseButtonUp(mouseKey);
    }

    public static bool GetMouseButton(int mouseKey)
    {
        return Input.GetMouseButton(mouseKey);
    }

}
