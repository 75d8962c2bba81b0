/*
 * Store screen driven by the carousel. Showing it broadcasts UpdateDescription, which fills title,
 * description and price from the current item's data, then broadcasts either the consumable count
 * and maxed-out flag or the upgrade bar level. Every carousel change and every successful purchase
 * refreshes it again. Buying first checks whether more can be bought, then either refreshes the
 * screen and coins or reports that there are not enough coins.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class StoreCanvasController : CanvasController
{
	public Image backButtonImage;
	public Sprite homeImage, backImage;
	public CarouselController carousel;
	public Text titleText, descriptionText, priceText;

	public void ShowStoreScreen(object parameter)
	{
		ShowScreen();

		// BroadcastMessage reaches this component too, so UpdateDescription runs here as well as
		// in any children that handle it.
		BroadcastMessage("UpdateDescription");

		EventTracker.Instance.SetEvent("OpenGameStore", 1f);
		// An argument of 0 selects the home icon and any other int the back icon; null keeps the
		// current sprite.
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

	// The shown item's texts and price, and its level bars or owned count.
	void UpdateDescription()
	{
		GameStore.GameStoreManager.StoreItemType type = carousel.GetCurrentItem().type;
		GameStore.GameStoreManager.StoreItemData data = GameStore.GameStoreManager.GetPowerUpData(type);
		int index = GameStore.GameStoreManager.GetPowerUpOrConsumableNextIndex(type);
		bool canBuyMore = GameStore.GameStoreManager.CanBuyMore(type);
		titleText.text = data.Title;
		descriptionText.text = data.Description;
		priceText.text = data.Levels[index].Price.ToString();
		if (GameStore.GameStoreManager.IsConsumable(type))
		{
			BroadcastMessage("SetConsumableCountLevel", Assets.Storage.GameStorageManager.Instance.GetTotalItemCount(type));
			BroadcastMessage("SetConsumableMaxedOut", !canBuyMore);
		}
		else
		{
			// A fully upgraded item reads its last index; its level is one more.
			BroadcastMessage("SetUpgradeBarLevel", canBuyMore ? index : index + 1);
		}
	}

	void OnShopScreenItemChanged(bool isConsumable)
	{
		UpdateDescription();
	}

	public void OnBuyButtonClicked()
	{
		GameStore.GameStoreManager.StoreItemType type = carousel.GetCurrentItem().type;
		if (!GameStore.GameStoreManager.CanBuyMore(type))
			return;
		if (GameStore.GameStoreManager.BuyItem(type))
		{
			Achievements.VerifyCompletionAfterStoreItemBuy();
			MasterAudio.FireCustomEvent("OnPurchaseSuccessful");
			UpdateDescription();
			guiManager.BroadcastMessage("UpdateCoins");
		}
		else
		{
			guiManager.SendMessage("ShopScreenNotEnoughCoins");
		}
	}
}
