/*
 * Queues actions from any code and runs each one once, on the next Update of a lazily created
 * singleton.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InputManager : MonoBehaviour
{
    private static InputManager _instance = null;
    public static InputManager Instance
    {
        get
        {
            Instantiate();
            return _instance;
        }
    }

    public static void Instantiate()
    {
        if (_instance == null)
        {
            var go = SelveFenUtils.NewGameObject("InputManager", Tags.Untagged, SelveFenUtils.IconType.Tab, SelveFenUtils.IconColor.Gray);
            go.AddComponent<InputManager>();
            _instance = go.GetComponent<InputManager>();
        }
    }

    private readonly List<Action> inputActions = new List<Action>();

    public void AddInputAction(Action action) {
        inputActions.Add(action);
    }

    public void Update() {
        // The queue is copied and cleared before the actions run, so an action queued during the
        // loop runs on the next frame; null entries are skipped.
        var localActions = new List<Action>(inputActions);
        inputActions.Clear();
        foreach (var action in localActions) {
            if (action != null)
                action();
        }
    }
}
