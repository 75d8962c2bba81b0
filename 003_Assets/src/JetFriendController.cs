/*
 * During play, moves the object right. Left of x -0.5 its speed equals its distance from zero, so
 * at x -4 it moves 4 units per second and slows as it nears. Otherwise it moves at a fixed 7. Once
 * it leaves the screen, it is hidden after the initial countdown. Reset restores visibility and
 * the saved world transform.
 */
using UnityEngine;

public class JetFriendController : MonoBehaviour {
    private StoreTransform _initialPosition;
    private bool becameInvisible = false;

    void Start() {
        _initialPosition = transform.SaveWorld();
    }
	
	void Update ()
    {
        if (GameManager.Instance.GameState == GameState.Play) {
			if (transform.position.x < -.5f) {
            	transform.Translate (new Vector3 (Mathf.Abs (transform.position.x) * Time.deltaTime, 0));
			}
			else {
				transform.Translate (new Vector3 (7 * Time.deltaTime, 0));
			}

	        if (becameInvisible && GameManager.Instance.GameState == GameState.Play && 
                !GameManager.Instance.InitialCountdown) {
	            renderer.enabled = false;
                becameInvisible = false;
	        }
        }
    }

    void Reset() {
        renderer.enabled = true;
        becameInvisible = false;
        transform.LoadWorld(_initialPosition);
    }

    void OnBecameInvisible() {
        becameInvisible = true;
    }


}
