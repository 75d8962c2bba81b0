/*
 * ScrollRect that, when CheckOffsetReached is called during a drag, fires MinimumOffsetReached if
 * the content is pulled below its top and MaximumOffsetReached if it is pulled past its end.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RankingListScrollRect : ScrollRect
{
	private const string DEBUG_TAG = "RankingListScrollRect => ";

	public Action MinimumOffsetReached;
	public Action MaximumOffsetReached;

	public bool IsDragging;

	RectTransform listTransform;

	void Awake()
	{
		listTransform = content.transform.parent.gameObject.GetComponent<RectTransform>();
	}

	public void CheckOffsetReached()
	{
		if (IsDragging) {
			if (content.anchoredPosition.y < 0) {
				if (MinimumOffsetReached != null) {
					MinimumOffsetReached.Invoke();
				}
			} else if (content.anchoredPosition.y > content.rect.height - listTransform.rect.height) {
				if (MaximumOffsetReached != null) {
					MaximumOffsetReached.Invoke();
				}
			}

		}
	}
}
