/*
 * Overlay for consumables around a run. On show it reveals the double-score and head-start panels
 * only when the stored count is above zero, labelled with that count, and hides the continue
 * panel. Using either item calls UseConsumable for it, sets the matching game flag and hides its
 * panel. onShowHeart shows the continue panel with a countdown, and continuing uses a second
 * chance and restarts the run. Pause and resume disable and re-enable the buttons of panels that
 * are still shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Storage;
using GameStore;

public class UseConsumablesCanvasController : CanvasController
{

	public GameObject headstartPanel;
	public Text headstartTextLabel;

	public GameObject doublescorePanel;
	public Text doublescoreTextLabel;

	public GameObject continuePanel;

	void OnShowUseConsumables()
	{

		ShowScreen();

		int qnt = GameStorageManager.Instance.GetTotalItemCount(GameStoreManager.StoreItemType.PointsMultiplierConsumable);
		if (qnt > 0) {
			doublescorePanel.SetActive(true);
            doublescoreTextLabel.text = qnt.ToString();
        }
		else
			doublescorePanel.SetActive(false);

		qnt = GameStorageManager.Instance.GetTotalItemCount(GameStoreManager.StoreItemType.HeadStartConsumable);
		if (qnt > 0) {
			headstartPanel.SetActive(true);
            headstartTextLabel.text = qnt.ToString();
        }
		else
			headstartPanel.SetActive(false);

		// The continue panel belongs to onShowHeart, so a fresh show starts without it.
		continuePanel.SetActive(false);
	}

	void OnHideUseConsumables(){

		headstartPanel.SetActive(false);
		doublescorePanel.SetActive(false);
		HideScreen();
	}

	public void On2xScoreClicked()
	{
		HUDCanvasController.IsUsing2xScore = true;
		GameStorageManager.Instance.UseConsumable(GameStoreManager.StoreItemType.PointsMultiplierConsumable);
		doublescorePanel.SetActive(false);
		EventTracker.Instance.SetEvent("Achievement.PointsMultiplier", 1f);
    }
	
	public void OnHeadStartClicked()
	{
		GameStorageManager.Instance.UseConsumable(GameStoreManager.StoreItemType.HeadStartConsumable);
		GameManager.Instance.UseHeadStart = true;
		headstartPanel.SetActive(false);
    }

	public void onShowHeart()
	{
		ShowScreen();
		continuePanel.SetActive(true);
		continuePanel.GetComponent<Animator>().Play("HeartCoundtown");
	}

	public void OnContinueClicked()
	{
		GameStorageManager.Instance.UseConsumable(GameStoreManager.StoreItemType.SecondChanceConsumable);
		continuePanel.GetComponent<Animator>().StopPlayback();
		continuePanel.SetActive(false);
		GameManager.Instance.UsedContinue = true;
		GameManager.Instance.RestartGameUsingContinue();

		EventTracker.Instance.SetEvent("UseAContinue", 1f);
		guiManager.BroadcastMessage("HideContinueImage");
    }

	public void OnShowPauseScreen()
	{
		// Only panels still shown are touched; a panel that was used or never shown stays hidden,
		// and GetComponentInChildren takes the first Button found under it.
		if (headstartPanel.activeSelf)
			headstartPanel.GetComponentInChildren<Button>().enabled = false;
		if (doublescorePanel.activeSelf)
			doublescorePanel.GetComponentInChildren<Button>().enabled = false;
	}

	public void OnResumeGame()
	{
		if (headstartPanel.activeSelf)
			headstartPanel.GetComponentInChildren<Button>().enabled = true;
		if (doublescorePanel.activeSelf)
			doublescorePanel.GetComponentInChildren<Button>().enabled = true;
	}
}
