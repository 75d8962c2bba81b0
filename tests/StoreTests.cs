/*
 * Exercises the store, coin packs, consumables and saved storage by sending the game's own
 * messages and clicks, then reading results back from GameStorageManager.Instance and the
 * on-screen texts. Each test calls TestGame.Boot with a setup action that seeds coins, items or
 * consumables. The helpers build on each other: OpenStore reaches the store screen the way its
 * button and camera do, and Buy steps the carousel before pressing buy. The last test clears the
 * storage singleton and starts the game again to show that saved tables are reloaded.
 */
using System.Linq;
using System.Reflection;
using Assets.Scripts.Storage.Models;
using Assets.Storage;
using Assets.Storage.Models;
using GooglePlayGames;
using Host;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Type = GameStore.GameStoreManager.StoreItemType;

// The store, coins and storage (jobs 18-22) through the game's own classes as the host joins them.
public class StoreTests
{
	/// <summary>
	/// Replaces the whole Player with one that has only Coins set, so nothing from an earlier
	/// Player carries over.
	/// </summary>
	static void Coins(int coins) { GameStorageManager.Instance.Player = new Player { Coins = coins }; }

	/// <summary>
	/// Reads the count from storage rather than from a label, so a wrong label can't hide a wrong
	/// count.
	/// </summary>
	static int Owned(Type type) { return GameStorageManager.Instance.GetTotalItemCount(type); }

	static string CoinsText() { return Object.FindObjectOfType<GetCoinsCanvasController>().CoinsText.text; }

	static void Click(string button) { Commands.Run("click " + button, null); }

	/// <summary>
	/// Sends the button message and then the camera's down-animation end, and waits half a second
	/// before looking up the canvas.
	/// </summary>
	static StoreCanvasController OpenStore()
	{
		TestGame.Send(Tags.GUIManager, "OnHomeScreenStoreButtonClicked");
		TestGame.Send(Tags.MainCamera, "CameraDownAnimationEnded");
		TestGame.Wait(0.5f);
		return Object.FindObjectOfType<StoreCanvasController>();
	}

	static void Buy(StoreCanvasController store, Type type)
	{
		// Takes at most six NextItem steps; if the type is not reached by then, BuyItem buys
		// whatever item is current.
		for (int i = 0; i < 6 && store.carousel.GetCurrentItem().type != type; i++) Click("NextItem");
		Click("BuyItem");
	}

	[Fact]
	public void BuyWithCoinsUntilTheyRunOut()
	{
		TestGame.Boot(() => Coins(5000));
		StoreCanvasController store = OpenStore();
		Assert.Equal("Magnet", store.titleText.text);
		Assert.Equal("1600", store.priceText.text);

		// 5000 - 1600 leaves 3400. The magnet moves to level 1 and its next price is 4800, three
		// times the first.
		Buy(store, Type.MagnetPowerUp);
		Assert.Equal(3400, GameStorageManager.Instance.Player.Coins);
		Assert.Equal("3400", CoinsText());
		Assert.Equal(1, GameStorageManager.Instance.StoreItems.Single().LevelIndex);
		Assert.Equal("4800", store.priceText.text);
		Image[] bars = store.GetComponentInChildren<ShopScreenUpgradeBarController>().GetComponentsInChildren<Image>();
		// Only the first upgrade bar is at full alpha; the two unbought levels stay at 0.5.
		Assert.Equal(new[] { 1f, 0.5f, 0.5f }, bars.Take(3).Select(b => b.canvasRenderer.GetAlpha()));

		Buy(store, Type.HeadStartConsumable);
		Buy(store, Type.HeadStartConsumable);
		Assert.Equal(2, Owned(Type.HeadStartConsumable));
		Assert.Equal("2", store.GetComponentInChildren<ShopScreenConsumableCountController>().itemCountLabel.text);
		// 3400 - 200 = 3200 for two head starts, so each costs 1600.
		Assert.Equal(200, GameStorageManager.Instance.Player.Coins);

		// With 200 coins the purchase is refused, coins stay at 200 and the game moves to the
		// coin-pack screen.
		Buy(store, Type.SecondChanceConsumable);
		Assert.Equal(0, Owned(Type.SecondChanceConsumable));
		Assert.Equal(200, GameStorageManager.Instance.Player.Coins);
		Assert.Equal("CoinsPack", TestGame.CurrentScreen());
		Assert.True(Object.FindObjectOfType<CoinsPacksCanvasController>().IsVisible);
	}

	[Fact]
	public void BuyingStopsAtTheLimits()
	{
		TestGame.Boot(() =>
		{
			Coins(100000);
			// The magnet is seeded at level 3, so the buy at 263 is refused and every bar stays
			// full.
			GameStorageManager.Instance.AddStoreItem(new StoreItem { Type = (int)Type.MagnetPowerUp, LevelIndex = 3 });
			// Nine second chances reach the limit, so the next buy adds none and the label reads
			// max.
			for (int i = 0; i < 9; i++) GameStore.GameStoreManager.AddConsumable(Type.SecondChanceConsumable);
		});
		StoreCanvasController store = OpenStore();
		Buy(store, Type.MagnetPowerUp);
		Assert.Equal("14400", store.priceText.text);
		Assert.All(store.GetComponentInChildren<ShopScreenUpgradeBarController>().GetComponentsInChildren<Image>(), b => Assert.Equal(1f, b.canvasRenderer.GetAlpha()));
		Buy(store, Type.SecondChanceConsumable);
		Assert.Equal(9, Owned(Type.SecondChanceConsumable));
		Assert.Equal("max", store.GetComponentInChildren<ShopScreenConsumableCountController>().maxLabel.text);
		// Coins are still 100000, so neither refused buy was charged.
		Assert.Equal(100000, GameStorageManager.Instance.Player.Coins);
		Assert.Equal("Store", TestGame.CurrentScreen());
	}

	[Fact]
	public void UpgradingEverythingCompletesItsAchievement()
	{
		TestGame.Boot(() => Coins(200000));
		StoreCanvasController store = OpenStore();
		// Three types at three levels each make nine purchases, which is enough to report the
		// WellEquiped achievement.
		foreach (Type type in new[] { Type.MagnetPowerUp, Type.DoubleCoinsPowerUp, Type.TimeFreezePowerUp })
			for (int level = 0; level < 3; level++) Buy(store, type);
		Assert.Contains(PlayGamesPlatform.ReportedProgress, p => p.achievement == Achievements.WellEquiped.googlePlayId);
		Assert.Equal(3, GameStorageManager.Instance.StoreItems.Count(i => i.LevelIndex == 3));
	}

	[Fact]
	public void CoinPacksAreUnpaidUnlessATestPaysThem()
	{
		TestGame.Boot(() => Coins(100));
		TestGame.Send(Tags.GUIManager, "OnGetCoinsButtonClicked");
		TestGame.Send(Tags.MainCamera, "CameraDownAnimationEnded");
		NotificationsCanvasController box = Object.FindObjectOfType<NotificationsCanvasController>();

		TestGame.Send(Tags.CoinsPacksCanvas, "onFifthCoinsPacksButtonClicked");
		Assert.Equal("infinity.coinspack.fifthpack", GoogleIAB.Purchases.Last());
		Assert.True(box.IsVisible);
		TestGame.Send("NotificationsCanvas", "OnMessageButtonClicked");

		// Takes the count first, because the list may already hold earlier payments.
		int payments = mp.MpUtils.Payments.Count;
		TestGame.Send(Tags.CoinsPacksCanvas, "onFirstCoinsPacksButtonClicked");
		Assert.True(Object.FindObjectOfType<PaymentCanvasController>().IsVisible);
		TestGame.Send(Tags.PaymentCanvas, "onOperatorButtonClicked");
		TestGame.Wait(2);
		Assert.Equal(payments + 1, mp.MpUtils.Payments.Count);
		Assert.True(box.IsVisible);
		TestGame.Send("NotificationsCanvas", "OnMessageButtonClicked");
		// The operator payment adds one entry but no coins.
		Assert.Equal(100, GameStorageManager.Instance.Player.Coins);

		// The flag is reset in finally so it can't leak into other tests if a send throws.
		GoogleIAB.TestPurchasesPaid = true;
		try
		{
			TestGame.Send(Tags.CoinsPacksCanvas, "onFirstCoinsPacksButtonClicked");
			TestGame.Send(Tags.PaymentCanvas, "onCardButtonClicked");
		}
		finally { GoogleIAB.TestPurchasesPaid = false; }
		// 4100 - 100 means the paid first pack added 4000 coins.
		Assert.Equal(4100, GameStorageManager.Instance.Player.Coins);
		TestGame.Wait(2);
		Assert.True(Object.FindObjectOfType<CoinsPacksCanvasController>().IsVisible);
	}

	[Fact]
	public void ConsumablesAreUsedAtRunStart()
	{
		TestGame.Boot(() =>
		{
			TestGame.TutorialPlayed();
			GameStore.GameStoreManager.AddConsumable(Type.HeadStartConsumable);
			GameStore.GameStoreManager.AddConsumable(Type.PointsMultiplierConsumable);
			GameStore.GameStoreManager.AddConsumable(Type.PointsMultiplierConsumable);
		});
		TestGame.Send(Tags.GUIManager, "OnPlayButtonClicked");
		UseConsumablesCanvasController consumables = Object.FindObjectOfType<UseConsumablesCanvasController>();
		Assert.True(consumables.IsVisible);
		Assert.Equal("1", consumables.headstartTextLabel.text);
		Assert.Equal("2", consumables.doublescoreTextLabel.text);

		TestGame.Send("UseConsumablesCanvas", "OnHeadStartClicked");
		TestGame.Send("UseConsumablesCanvas", "On2xScoreClicked");
		Assert.Equal(0, Owned(Type.HeadStartConsumable));
		Assert.Equal(1, Owned(Type.PointsMultiplierConsumable));
		Assert.True(GameManager.Instance.UseHeadStart);
		Assert.True(HUDCanvasController.IsUsing2xScore);
		// After seven seconds the head start is over and the consumables canvas is hidden.
		TestGame.Wait(7);
		Assert.False(GameManager.Instance.UseHeadStart);
		Assert.False(consumables.IsVisible);
	}

	[Fact]
	public void StorageKeepsItsTablesAcrossARestart()
	{
		TestGame.Boot(() => Coins(5000));
		Settings settings = GameStorageManager.Instance.Settings;
		settings.VibrationEnabled = true;
		// Writes the changed settings back through the Settings setter before the restart checks
		// them.
		GameStorageManager.Instance.Settings = settings;
		GameStorageManager.Instance.HighScore = new HighScore { Score = 1234 };
		Buy(OpenStore(), Type.TimeFreezePowerUp);

		// Clears the static instance so that Game.Start creates a new manager, which has to load
		// the saved tables.
		typeof(GameStorageManager).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		EngineHost.Reset();
		Game.Start();
		TestGame.Wait(6);
		Assert.True(GameStorageManager.Instance.Settings.VibrationEnabled);
		// 5000 - 2600 shows the time freeze's first level cost 2400.
		Assert.Equal("2600", CoinsText());
		Assert.Equal((int)Type.TimeFreezePowerUp, GameStorageManager.Instance.StoreItems.Single().Type);
		Assert.Equal(1234, GameStorageManager.Instance.HighScore.Score);
		Assert.Equal("1234", Object.FindObjectOfType<HomeCanvasController>().scoreLabel.text);
	}
}
