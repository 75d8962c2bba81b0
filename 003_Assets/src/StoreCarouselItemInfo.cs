using System.Collections;
using UnityEngine;

/// <summary>
/// One item of the store carousel: which store item it shows, and fading it in or out through its
/// CanvasGroup. Fades run on unscaled time, so they also work while the game is paused.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class StoreCarouselItemInfo : MonoBehaviour
{
	public GameStore.GameStoreManager.StoreItemType type;

	private CanvasGroup _canvasGroup;
	private int _fadeId;

	private void Awake()
	{
		_canvasGroup = GetComponent<CanvasGroup>();
	}

	public void FadeIn(float time)
	{
		Fade(1f, time);
	}

	public void FadeOut(float time)
	{
		Fade(0f, time);
	}

	private void Fade(float to, float time)
	{
		// Only the shown item takes clicks.
		_canvasGroup.blocksRaycasts = to > 0;
		// A newer fade makes the running one stop at its next step.
		_fadeId++;
		StartCoroutine(FadeAlpha(_fadeId, to, time));
	}

	private IEnumerator FadeAlpha(int fadeId, float to, float time)
	{
		float from = _canvasGroup.alpha;
		float elapsed = 0;

		while (elapsed < time)
		{
			_canvasGroup.alpha = Mathf.Lerp(from, to, elapsed / time);
			yield return null;
			if (fadeId != _fadeId)
			{
				yield break;
			}
			elapsed += Time.unscaledDeltaTime;
		}
		_canvasGroup.alpha = to;
	}
}
