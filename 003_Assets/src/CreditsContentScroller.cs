/*
 * Scrolls the credits upward in a coroutine started by OnShowCredits, snapping back to the local
 * transform saved in Awake whenever the computed bottom edge passes maxY. StopScrolling ends the
 * loop and restores that start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreditsContentScroller : MonoBehaviour
{
	public float maxY;
	public float scrollSpeed;
	public RectTransform rectTransform;

	StoreTransform _startingPosition;

	void Awake()
	{
		_startingPosition = transform.SaveLocal();
	}
	
	IEnumerator ScrollContent()
	{
		while (true) {
			rectTransform.position += Vector3.up * scrollSpeed * 0.25f * Time.deltaTime;
			float bottomEdge = (rectTransform.position.y - rectTransform.rect.yMax) * rectTransform.pivot.y;
			if (bottomEdge > maxY) {
				ResetPosition();
			}
			yield return new WaitForSeconds(0.25f * Time.deltaTime);
		}
	}

	void OnShowCredits()
	{
		ResetPosition();
		StartCoroutine("ScrollContent");
	}
	
	public void StopScrolling()
	{
		StopAllCoroutines();
		ResetPosition();
	}

	void ResetPosition()
	{
		transform.LoadLocal(_startingPosition);
	}
}
