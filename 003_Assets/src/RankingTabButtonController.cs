/*
 * Tab button that records its world transform in Awake. Selected and Unselected restore it, shift
 * by unselectedOffset in opposite directions and fire the matching animator trigger.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class RankingTabButtonController : MonoBehaviour
{
	public Text text;
	public Animator animator;

	public Vector3 unselectedOffset;

	public StoreTransform normalTransform;

	void Awake()
	{
		normalTransform = transform.SaveWorld ();
	}

	void Unselected()
	{
		transform.LoadWorld (normalTransform);
		transform.position += unselectedOffset;
		// Clearing both triggers first stops a pending trigger from an earlier call from firing
		// after this one.
		animator.ResetTrigger ("Unselected");
		animator.ResetTrigger ("Selected");
		animator.SetTrigger ("Unselected");
	}

	void Selected()
	{
		transform.LoadWorld (normalTransform);
		transform.position -= unselectedOffset;
		animator.ResetTrigger ("Unselected");
		animator.ResetTrigger ("Selected");
		animator.SetTrigger ("Selected");
	}
}
