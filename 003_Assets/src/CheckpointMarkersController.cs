/*
 * Animates four marker sprites that frame a checkpoint and eases the group toward one unit above
 * the player's height. Local poses are saved in Awake so Reset can restore them before each
 * animation. A visible message fades the markers to the default color and slides the top and
 * bottom markers 0.6 units toward each other. A trigger message slides them back apart and
 * highlights the clock. Tweens are kept in a list so that starting a new animation cancels the
 * running ones. In edit mode Awake returns early, so no poses, tweens or player are set up.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheckpointMarkersController : MonoBehaviour
{
	public Color highlightColor;
	public Color defaultColor;
	public Color inactiveColor;
	
	public SpriteRenderer topMarker;
	public SpriteRenderer bottomMarker;
	public SpriteRenderer clockMarker;
	public SpriteRenderer secondsMarker;
	
	public SpriteRendererColorAnimator topMarkerColorAnimator;
	public SpriteRendererColorAnimator bottomMarkerColorAnimator;
	public SpriteRendererColorAnimator clockColorAnimator;
	public SpriteRendererColorAnimator secondsColorAnimator;

	private StoreTransform _topMarkerStoredTransform;
	private StoreTransform _bottomMarkerStoredTransform;
	private StoreTransform _clockMarkerStoredTransform;
	private StoreTransform _secondsMarkerStoredTransform;

	/// <summary>
	/// Move tweens started by this component. SetCurrentTweens cancels and clears them before any
	/// new slide.
	/// </summary>
	private List<LTDescr> _currentTweens;

	private GameObject _player;
	
	private void Awake ()
	{
		if (LevelEditorGlobals.IsInEditMode) return; // no player in the level editor
		SetCurrentTweens();
		
		// Poses are saved once, so Reset can restore the layout wherever earlier tweens left the
		// markers.
		_topMarkerStoredTransform = topMarker.transform.SaveLocal();
		_bottomMarkerStoredTransform = bottomMarker.transform.SaveLocal();
		_clockMarkerStoredTransform = clockMarker.transform.SaveLocal();
		_secondsMarkerStoredTransform = secondsMarker.transform.SaveLocal();
		
		_player = GameManager.Instance.GetPlayer();
	}

	private void Update ()
	{
		Vector3 finalPos = transform.position;
		// Lerp with deltaTime closes only a fraction of the gap each frame, about 1/60 at 60 fps,
		// so the markers ease after the player instead of snapping.
		finalPos.y = _player.transform.position.y + 1;
		transform.position = Vector3.Lerp(transform.position, finalPos, Time.deltaTime);
	}

	private void OnVisibilityChanged (bool visible)
	{
		if (visible)
		{
			// After Reset the top marker is 0.6 units up and the bottom one 0.6 down. The tweens
			// below return them to the stored pose over 0.2 seconds.
			Reset();
			
			topMarkerColorAnimator.AnimateColor(defaultColor, 0.3f);
			bottomMarkerColorAnimator.AnimateColor(defaultColor, 0.3f);
			clockColorAnimator.AnimateColor(defaultColor, 0.3f);
			secondsColorAnimator.AnimateColor(defaultColor, 0.3f);
			
			_currentTweens.Add(LeanTween.moveLocal(topMarker.gameObject, topMarker.transform.localPosition - (Vector3.up * 0.6f), 0.2f));
			_currentTweens.Add(LeanTween.moveLocal(bottomMarker.gameObject, bottomMarker.transform.localPosition + (Vector3.up * 0.6f), 0.2f));
		}
	}

	private void OnCheckpointTriggered ()
	{
		SetCurrentTweens();
		
		topMarkerColorAnimator.AnimateColor(inactiveColor, 0.3f);
		bottomMarkerColorAnimator.AnimateColor(inactiveColor, 0.3f);
		clockColorAnimator.AnimateColor(highlightColor, 0.3f);
		secondsColorAnimator.AnimateColor(highlightColor, 0.3f);
		
		// These slides start from the current positions, after earlier tweens are cancelled, so a
		// trigger mid-slide continues from wherever the markers stand.
		_currentTweens.Add(LeanTween.moveLocal(topMarker.gameObject, topMarker.transform.localPosition + (Vector3.up * 0.6f), 0.2f));
		_currentTweens.Add(LeanTween.moveLocal(bottomMarker.gameObject, bottomMarker.transform.localPosition - (Vector3.up * 0.6f), 0.2f));
	}

	private void Reset ()
	{
		SetCurrentTweens();
		
		topMarker.transform.LoadLocal(_topMarkerStoredTransform);
		bottomMarker.transform.LoadLocal(_bottomMarkerStoredTransform);
		clockMarker.transform.LoadLocal(_clockMarkerStoredTransform);
		secondsMarker.transform.LoadLocal(_secondsMarkerStoredTransform);
		// Open the markers apart so the visible animation has a gap to close.
		topMarker.transform.localPosition += (Vector3.up * 0.6f);
		bottomMarker.transform.localPosition -= (Vector3.up * 0.6f);
	}

	private void OnUnpoolObject ()
	{
		Reset();
		// A reused checkpoint starts with top and bottom markers inactive and the clock and
		// seconds markers highlighted.
		topMarker.material.SetColor("_Color", inactiveColor);
		bottomMarker.material.SetColor("_Color", inactiveColor);
		clockMarker.material.SetColor("_Color", highlightColor);
		secondsMarker.material.SetColor("_Color", highlightColor);
	}

	private void SetCurrentTweens ()
	{
		// The list is created on the first call. Later calls cancel the running tweens before
		// clearing, so none keep moving untracked.
		if (_currentTweens != null)
		{
			StopAllAnimations();
			_currentTweens.Clear();			
		}
		else _currentTweens = new List<LTDescr>();
	}
	
	private void StopAllAnimations ()
	{
		if (_currentTweens == null) return;
		
		for (int i = 0; i < _currentTweens.Count; i++)
		{
			_currentTweens[i].cancel();
		}
	}
}
