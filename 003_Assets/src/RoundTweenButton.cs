/*
 * SpriteButton with a bounce scale tween. A press shrinks the button to onPressedScaleFactor of
 * the scale saved in Awake. A release tweens it back and runs the base release only when that
 * tween completes.
 */
using UnityEngine;


/// <summary>
/// Round tween button extens SpriteButton 
/// to add Tween behaviors when button pressed.
/// </summary>
public class RoundTweenButton : SpriteButton
{
	protected LTDescr currentTween = null;
	protected StoreTransform startLocalTransform;
	
	/// <summary>
	/// Values used with LeanTween animations.
	/// </summary>
	[Header("Values used with LeanTween animations.")]
	[ContextMenuItem("Reset to Defaults","ResetOnPressedScaleFactor")]
	public float onPressedScaleFactor = 0.8f;
	
	protected override void Awake ()
    {
		// Saved before any tween runs, so later tweens always scale relative to the original size.
		startLocalTransform = TransformSerializationExtension.SaveLocal(transform);
		base.Awake();
	}
	
	protected override void OnPressed ()
    {
		// Cancels any running tween so a press and a release never animate at once.
		if (currentTween != null)
        {
			currentTween.cancel();	
		}
		
		if (blockInput) return;
		
		// For example, a start scale of (1, 1, 1) with factor 0.8 tweens to (0.8, 0.8, 0.8).
		Vector3 pressedScaleVector = startLocalTransform.localScale * onPressedScaleFactor;

        // Estimated time drives the tween by real time rather than scaled game time.
        currentTween = LeanTween.scale(gameObject, pressedScaleVector,0.2f)
			                .setEase(LeanTweenType.easeOutBounce)
							.setUseEstimatedTime(true);
		
		base.OnPressed();
	}
	
	protected override void OnReleased ()
    {
		if (currentTween != null)
        {
			currentTween.cancel();	
		}
		
		if (blockInput) return;
		
		Vector3 scaleVector = startLocalTransform.localScale;

        currentTween = LeanTween.scale(gameObject, scaleVector, 0.2f)
			                .setEase(LeanTweenType.easeOutBounce)
							.setUseEstimatedTime(true)
							.setOnComplete(OnReleasedAnimationFinished);
	}
	
	/// <summary>
	/// The base release, which resets the sprite and clears isPressed, is deferred until the
	/// scale-back tween ends.
	/// </summary>
	protected virtual void OnReleasedAnimationFinished()
	{
		base.OnReleased();
	}
	
	/// <summary>
	/// Target of the inspector context menu item on onPressedScaleFactor.
	/// </summary>
	protected virtual void ResetOnPressedScaleFactor()
	{
		onPressedScaleFactor = 0.8f;
	}
}
