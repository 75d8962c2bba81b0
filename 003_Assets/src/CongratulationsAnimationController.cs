/*
 * Plays the gift-opening animation on the show message, and reports upwards when an animation
 * event marks its end.
 */
using UnityEngine;

public class CongratulationsAnimationController : MonoBehaviour
{
	public Animator animator;

	void OnAnimationEnded()
	{
		SendMessageUpwards("OnCongratulationsAnimationFinished");
	}

	void OnCongratulationsScreenShow()
	{
		animator.Play("OpenGift");
	}
}
