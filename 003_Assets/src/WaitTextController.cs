using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Shows "Time's Up!" or "Game Over!" on the wait text, grows it in from the flat line it is
/// created as, holds it, then calls back and removes it. Runs on real time, as the game may be
/// stopped meanwhile.
/// </summary>
public class WaitTextController : TimeScaleIndependentUpdate
{
	public float growTime = 0.3f;
	public float holdTime = 1.5f;

	public void Show(Vector3 position, WaytoDie waytoDie, Action callback)
	{
		// The flattened object is this one, or the prefab root above it.
		Transform target = transform.localScale.y == 0 || transform.parent == null ? transform : transform.parent;
		target.position = position;

		target.GetComponentInChildren<TextMesh>().text = waytoDie == WaytoDie.TimeIsUp ? "Time's Up!" : "Game Over!";

		StartCoroutine(ShowText(target, callback));
	}

	private IEnumerator ShowText(Transform target, Action callback)
	{
		Vector3 shownScale = target.localScale;
		shownScale.y = shownScale.x;
		LeanTween.scale(target.gameObject, shownScale, growTime)
		         .setEase(LeanTweenType.easeOutElastic)
		         .setUseEstimatedTime(true);

		yield return TimeScaleIndependentWaitForSeconds(growTime + holdTime);

		if (callback != null)
		{
			callback();
		}
		Destroy(target.gameObject);
	}
}
