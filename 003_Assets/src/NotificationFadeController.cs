using UnityEngine;

[RequireComponent(typeof(Animator))]
public class NotificationFadeController : MonoBehaviour {

	private Animator _animator;
	
	// Use this for initialization
	void Start () {
	  _animator = GetComponent<Animator>();
	}
	
	// When control is passed to GUI control ui
	public void OnShowPauseScreen()
	{
		// Opening the pause screen always starts a fade in.
		FadeIn();
	}
	
	public void FadeIn()
	{
		_animator.SetTrigger("FadeIn");
	}
	
	public void FadeOut()
	{
		_animator.SetTrigger("FadeOut");
	}
	
	/// <summary>
	/// Events called from Clock animations.
	/// </summary>
	public void FadeInCompleted()
	{
        // DontRequireReceiver lets the animation event fire without any listening parent.
        SendMessageUpwards("OnFadeInCompleted", SendMessageOptions.DontRequireReceiver);
	}
	
	public void FadeOutCompleted()
	{
        SendMessageUpwards("OnFadeOutCompleted", SendMessageOptions.DontRequireReceiver);
	}
}
