using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class StoreCanvasController : CanvasController
{
	public Image backButtonImage;
	public Sprite homeImage, backImage;

	public void ShowStoreScreen(object parameter)
	{
		ShowScreen();

		BroadcastMessage("UpdateDescription");

		EventTracker.Instance.SetEvent("OpenGameStore", 1f);
		// A null parameter keeps the current back-button sprite; 0 shows home and any other int
		// shows back. A non-int value fails the unboxing.
		if (parameter != null) {
			if ((int)parameter == 0)
				backButtonImage.sprite = homeImage;
			else
				backButtonImage.sprite = backImage;
		}
	}

	public void HideStoreScreen()
	{
		HideScreen();
	}

	void OnStoreHomeButtonClicked() {
		HideScreen();
	}

	void OnCoinsPacksScreenShow()
	{
		HideScreen();
	}
}
