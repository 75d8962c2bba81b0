/*
 * Pulses the coin label's text color from its starting color to yellow and back, half a second
 * each way, until StopAnimation restores it. Animate restarts the cycle from the starting color.
 */
using UnityEngine;

public class CoinHUDController : MonoBehaviour {


	MultipleTextMeshLabel _coinText;
	Color initialColor;
	Color finalColor = Color.yellow;
	float colorTime;
	bool animateUp;
	bool animateDown;

	void Awake() {
		_coinText = transform.GetComponentInChildren<MultipleTextMeshLabel> ();
		initialColor = _coinText.TextColor;
		animateUp = animateDown = false;
	}
	
	void Update() {
		if (animateUp) {
			_coinText.TextColor = Color.Lerp(initialColor, finalColor, colorTime);		
		} 
		if (animateDown) {
			_coinText.TextColor = Color.Lerp(finalColor, initialColor, colorTime);		
		}
		if (colorTime < 1) {
			if (animateUp || animateDown) {
				// Doubling delta time makes each leg last about half a second.
				colorTime += Time.deltaTime * 2f;
			}
		} 
		// Flipping both flags reverses direction, so the pulse repeats.
		if (colorTime > 1) {
			colorTime = 0;
			animateUp = !animateUp;
			animateDown = !animateDown;
		}
	}

	public void Animate() {
		animateUp = true;
		animateDown = false;
		colorTime = 0;
		_coinText.TextColor = initialColor;
	}

	public void StopAnimation() {
		animateUp = false;
		animateDown = false;
		colorTime = 0;
		_coinText.TextColor = initialColor;
	}
}
