/*
 * Fades this object's sprite, which starts black and hidden, to 0.8 alpha or back to clear over
 * fadeTime seconds with LeanTween, on unscaled time.
 */
using UnityEngine;

public class FadeSprite : MonoBehaviour {

	SpriteRenderer m_fadeSprite;
	public float fadeTime = 3.0f;
	LTDescr m_currentTween;

	void Awake() {		
		m_fadeSprite = GetComponent<SpriteRenderer>();
		m_fadeSprite.color = new Color (0.0f, 0.0f, 0.0f, 0.0f);
		m_fadeSprite.enabled = false;
	}
	
	public void FadeIn() {
		m_fadeSprite.enabled = true;
		// Cancelling the running tween keeps an earlier fade from fighting this one.
		if (m_currentTween != null) {
			m_currentTween.cancel();
		}
		m_currentTween = LeanTween.alpha (this.gameObject, 0.8f, fadeTime).setUseEstimatedTime(true);
	}

	public void FadeOut() {
		if (m_currentTween != null) {
			m_currentTween.cancel();
		}
		m_currentTween = LeanTween.alpha (this.gameObject, 0.0f, fadeTime).setUseEstimatedTime (true).setOnComplete (OnFadeFinnished);
	}

	void OnFadeFinnished() {
		m_fadeSprite.enabled = false;
	}
}
