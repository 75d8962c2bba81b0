using TMPro;
using UnityEngine;

/// <summary>
/// Reveals the text of its TextMeshProUGUI letter by letter when StartTeleTypeEffect is sent; in
/// unscaled time when asked, so that it also runs while the game is stopped.
/// </summary>
public class TeleTypeEffect : MonoBehaviour
{
	public float secondsPerLetter = 0.05f;

	private TextMeshProUGUI _text;
	private bool _running;
	private bool _unscaledTime;
	private float _elapsed;

	void Awake()
	{
		_text = GetComponent<TextMeshProUGUI>();
	}

	public void StartTeleTypeEffect(bool unscaledTime)
	{
		_unscaledTime = unscaledTime;
		_elapsed = 0;
		_running = true;
		_text.maxVisibleCharacters = 0;
	}

	void Update()
	{
		if (!_running)
			return;

		_elapsed += _unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
		int shown = (int)(_elapsed / secondsPerLetter);
		// Once every letter shows, the limit is lifted so the next texts show whole.
		_running = shown < _text.text.Length;
		_text.maxVisibleCharacters = _running ? shown : 99999;
	}
}
