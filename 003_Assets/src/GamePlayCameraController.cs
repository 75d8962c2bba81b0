using UnityEngine;

[RequireComponent(typeof(Animator))]
public class GamePlayCameraController : MonoBehaviour {
	/// <summary>
	/// Holds one pending callback; starting a new movement before the previous animation ends
	/// replaces it, so the earlier callback never runs.
	/// </summary>
	private System.Action callback = null;
	public float CameraY;
	
	/// <summary>
	/// The animator object.
	/// </summary>
	protected Animator animator;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start() {
		this.animator = this.GetComponent<Animator>();
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update() {
		// Forces the height every frame from CameraY, so the animator drives height through this
		// field while x and z stay as they are.
		this.transform.position = new Vector3(this.transform.position.x, CameraY, this.transform.position.z);
	}
	
	/// <summary>
	/// Raises the game play camera up event.
	/// </summary>
	/// <param name='callbackAfterMovement'>
	/// Callback after movement.
	/// </param>
	public void OnGamePlayCameraUp(System.Action callbackAfterMovement) {
		this.callback = callbackAfterMovement;
		this.animator.SetTrigger("CameraUp");
	}
	
	/// <summary>
	/// Raises the game play camera down event.
	/// </summary>
	/// <param name='callbackAfterMovement'>
	/// Callback after movement.
	/// </param>
	public void OnGamePlayCameraDown(System.Action callbackAfterMovement) {
		this.callback = callbackAfterMovement;
		this.animator.SetTrigger("CameraDown");
	}
	
	/// <summary>
	/// Cameras the up animation ended.
	/// </summary>
	public void CameraUpAnimationEnded() {
		// Cleared before running so a repeated animation event does not fire the same callback
		// twice, and a movement the callback starts keeps its own callback.
		if(this.callback != null) {
			System.Action callbackAfterMovement = this.callback;
			this.callback = null;
			callbackAfterMovement();
		}
	}
	
	/// <summary>
	/// Cameras the down animation ended.
	/// </summary>
	public void CameraDownAnimationEnded() {
		if(this.callback != null) {
			System.Action callbackAfterMovement = this.callback;
			this.callback = null;
			callbackAfterMovement();
		}
	}
}
