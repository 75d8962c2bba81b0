using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;

public class ManeuverText : MonoBehaviour {

	public TextMeshProUGUI descriptionText;
	public TextMeshProUGUI pointsText;

	private TrickData currentManeuverData;
	
	private bool isVisible = false;
	
	
	private Color shownColor = Color.white;
	private Color hiddenColor = new Color(1f,1f,1f,0f);
	private Color cancelledColor = Color.red;
	
	
	public void SetUp() {
		descriptionText.color = hiddenColor;
		pointsText.color = hiddenColor;
	}
	
	public void ShowTricksText(TrickData trickData) {
		descriptionText.text = trickData.description;
		pointsText.text = "+" + trickData.points.ToString();
		
		// Only the first trick fades in; later calls just replace the text while it stays visible.
		if (!isVisible) {
			// Stops any earlier fade, such as a pending hide, so it cannot fade the new text out.
			StopAllCoroutines();
			StartCoroutine(UpdateTricksTextColor(hiddenColor, shownColor, 0.25f, 0f));
			
			isVisible = true;
		}
	}
	
	public void HideTricksText() {
		if (isVisible) {
			StopAllCoroutines();
			StartCoroutine(UpdateTricksTextColor(shownColor, hiddenColor, 0.25f, 1f));
			
			isVisible = false;
		}
	}
	
	public void CancelTricksText() {
		if (isVisible) {
			StopAllCoroutines();
			// Both fades start at once; the red one finishes before the hide fade begins after 0.5
			// s. The text ends hidden, so a later Show fades it in again.
			StartCoroutine(UpdateTricksTextColor(shownColor, cancelledColor, 0.15f, 0f));
			StartCoroutine(UpdateTricksTextColor(shownColor, hiddenColor, 0.15f, 0.5f));
			
			isVisible = false;
		}
	}
			
	protected virtual IEnumerator UpdateTricksTextColor(Color from, Color to, float time, float delay = 0f) {
		// The fade starts once the delay is over, so it lasts the whole time.
		float startTime = Time.time + delay;
		float step;
		Color targetColor = from;
		
		yield return new WaitForSeconds(delay);
		
		// Loops until Lerp clamps at 1 and returns exactly to.
		while (targetColor != to) {
			step = Time.time - startTime;
			targetColor = Color.Lerp(from, to, step/time);

			descriptionText.color = targetColor;
			pointsText.color = targetColor;
			
			yield return new WaitForSeconds(Time.deltaTime * 2);
		}
	}
	
}
