using UnityEngine;

/// <summary>
/// Tweens the colour of this object's sprite (its material's _Color, the tint set directly on
/// unpooling) from the current colour to a target. A new animation replaces a running one.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class SpriteRendererColorAnimator : MonoBehaviour
{
	private SpriteRenderer _spriteRenderer;
	private LTDescr _currentTween;
	private Color _fromColor;
	private Color _toColor;

	private void Awake()
	{
		_spriteRenderer = GetComponent<SpriteRenderer>();
	}

	public void AnimateColor(Color color, float time)
	{
		if (_currentTween != null)
		{
			_currentTween.cancel();
		}

		_fromColor = _spriteRenderer.material.GetColor("_Color");
		_toColor = color;
		_currentTween = LeanTween.value(gameObject, AnimateStep, 0f, 1f, time).setOnComplete(OnAnimationFinished);
	}

	private void AnimateStep(float value)
	{
		_spriteRenderer.material.SetColor("_Color", Color.Lerp(_fromColor, _toColor, value));
	}

	private void OnAnimationFinished()
	{
		_currentTween = null;
	}
}
