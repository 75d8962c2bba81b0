/*
 * Reset sets a base zoom for the platform, places the camera at its start position and seeds the
 * tracked positions. In each Play frame, Update works out a wanted camera position from the
 * target, and LateUpdate applies it and eases the orthographic size toward a zoom that grows as
 * the camera rises. Both wait while time is paused, and until the target passes x =
 * -followOffset.x.
 */
using UnityEngine;

/**
 * Performs smooth following of a game object (its target) respecting
 * a predetermined offset.
 */
public class SmoothFollowCamera : MonoBehaviour {

    #region Public Fields

    public GameObject followTarget;
    public Vector2 followOffset = Vector2.zero;

    public Vector2 minimunMovement = Vector2.zero;
    public Vector2 cameraPosition = Vector2.zero;
    public Vector2 targetPosition = Vector2.zero;


    #endregion

    #region Private Fields
    
    private Vector2 _cameraStartPosition = Vector2.zero;
    
    private float _zoomDamping = 2.5f;
    private float _zoomSpeed = 3.0f;
    private float _zoom = 0;
    private float _verticalSpeed = 3.0f;

    #endregion

    #region Unity Methods
    
    void Awake(){
        // Saved before Reset overwrites cameraPosition; it is the baseline for the vertical
        // damping and the zoom.
        _cameraStartPosition = cameraPosition;
        Reset ();
    }
    
    void Reset(){
        GameUtil.Log ("SmoothFollowCamera---Reset");
        if(Platforms.platform == Platform.iPad || Platforms.platform == Platform.iPadRetina)
        {
            _zoom = 3f;
        }
        else
        {
            _zoom = 2.5f;
        }
        camera.orthographicSize = _zoom;

        
        targetPosition = (Vector2)followTarget.transform.position;
        cameraPosition = targetPosition + followOffset;
        transform.position = new Vector3(_cameraStartPosition.x, _cameraStartPosition.y, -10.0f);
        

    }



    void Update () {
        if (GameManager.Instance.GameState == GameState.Play && followTarget != null && Time.timeScale !=0) {
            
            targetPosition = (Vector2)followTarget.transform.position;
            
            if (targetPosition.x > -followOffset.x) {
                // The last term pulls the camera back toward its start height by half the target's
                // rise over _zoomDamping: a target 2 units above the start lowers the camera by
                // 0.4.
                float y = targetPosition.y - (minimunMovement.y - followOffset.y) + (_zoom - camera.orthographicSize) - (targetPosition.y - _cameraStartPosition.y) / _zoomDamping / 2.0f;
                
                float x = targetPosition.x - (minimunMovement.x - followOffset.x) - (_zoom - camera.orthographicSize);
                cameraPosition.x = x;
                // x snaps every frame, while y is lerped, so only vertical motion is smoothed.
                cameraPosition.y = Mathf.Lerp(cameraPosition.y, y, Time.smoothDeltaTime * _verticalSpeed);
            }
            
        }

    }
	
    void LateUpdate () {
        if(GameManager.Instance.GameState==GameState.Play && Time.timeScale != 0 && targetPosition.x > -followOffset.x){
			
            transform.position = new Vector3(cameraPosition.x, cameraPosition.y, -10.0f);
			
            // With _zoom 2.5, a camera 1 unit above its start aims for 2.9 and one 1 unit below
            // aims for 2.1; at 2 units below, the 80% floor of 2.0 takes over.
            float targetZoom = Mathf.Max(_zoom * 0.8f, _zoom + (cameraPosition.y - _cameraStartPosition.y) / _zoomDamping);
            camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, targetZoom, Time.smoothDeltaTime * _zoomSpeed);
        }
    }
    #endregion
}
