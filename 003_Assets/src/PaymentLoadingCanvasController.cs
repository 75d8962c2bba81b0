/*
 * Payment wait screen with a spinner. On success it shows a message, stops the spinner, then hides
 * itself after a 1.5-second tween and asks the GUI manager's hierarchy to show the coin packs.
 */
using GameStore;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PaymentLoadingCanvasController : CanvasController
{
	public Text loadingText;
	public GameObject circleLoading;
	
	Vector2 initialTextPosition;

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void ShowScreen()
	{
		circleLoading.SetActive(true);
		base.ShowScreen();
	}

	public void OnPaymentLoadingScreenHide()
	{
		HideScreen();
	}

	public void OnPaymentLoadingScreenHideSuccess()
	{
		loadingText.text = "Payment successful";
		circleLoading.SetActive(false);

		// The tween moves the text to where it already is, so it only serves as a timer; estimated
		// time keeps it running even at a time scale of zero.
		LeanTween
			.move(loadingText.gameObject, loadingText.transform.position, 1.5f)
			.setUseEstimatedTime(true)
			.setOnComplete(() => 
			{
				HideScreen();
				// toCoins is true only when the gameplay camera's CameraY is exactly 0.
				bool toCoins = (guiManager.GetComponent<GUIManager>().gameplayCamera.GetComponent<GamePlayCameraController>().CameraY == 0f) ? true : false;
				guiManager.BroadcastMessage("OnCoinsPacksScreenShow", toCoins);
			});
	}

	public void OnPaymentLoadingScreenShow()
	{
		ShowScreen();
	}
}
