/*
 * Defines the fixed set of achievements the game tracks, plus a check that raises the all-upgraded
 * event once the magnet, double-coins and time-freeze power-ups all count 3. AchievementsManager
 * reads these descriptions through GetDescriptions and wraps each in a GameAchievement, which
 * reacts to event names arriving through EventTracker. VerifyCompletionAfterStoreItemBuy feeds
 * that path by sending the event string WellEquiped listens for.
 */
using UnityEngine;

public class Achievements
{
	/// <summary>
	/// A single-event achievement: the received value replaces the stored one, so one event with
	/// value 1 meets the target of 1.
	/// </summary>
	public static AchievementDescription MissionsCompleted = new AchievementDescription() {
		name = "Missions Completed",
		achievementEvent = "Achievement.AllMissionsCompleted",
		prefsKey = "Achievement.AllMissionsCompleted",
		targetValue = 1,
		type = AchievementType.SingleEvent,
		googlePlayId = "GOOGLE_PLAY_ACHIEVEMENT_ID_1",
		gameCenterId = "GAME_CENTER_ACHIEVEMENT_ID_1"
	};

	public static AchievementDescription WellEquiped = new AchievementDescription() {
		name = "Well Equiped Wakeboarding",
		achievementEvent = "Achievement.AllUpgraded",
		prefsKey = "Achievement.AllUpgraded",
		targetValue = 1,
		type = AchievementType.SingleEvent,
		googlePlayId = "GOOGLE_PLAY_ACHIEVEMENT_ID_2",
		gameCenterId = "GAME_CENTER_ACHIEVEMENT_ID_2"
	};

	/// <summary>
	/// Incremental achievements report their value to SocialManager on each matching event and
	/// finish when it reaches the target of 10.
	/// </summary>
	public static AchievementDescription FairStart = new AchievementDescription() {
		name = "Headstart 10 times",
		achievementEvent = "HeadStartUsed",
		prefsKey = "HeadStartUsed_Achievement",
		targetValue = 10,
		isIncremental = true,
		googlePlayId = "GOOGLE_PLAY_ACHIEVEMENT_ID_3",
		gameCenterId = "GAME_CENTER_ACHIEVEMENT_ID_3"
	};

	public static AchievementDescription DontGiveUp = new AchievementDescription() {
		name = "Don't give up!",
		achievementEvent = "UseAContinue",
		prefsKey = "UseAContinue_Achievement",
		targetValue = 10,
		isIncremental = true,
		googlePlayId = "GOOGLE_PLAY_ACHIEVEMENT_ID_4",
		gameCenterId = "GAME_CENTER_ACHIEVEMENT_ID_4"
	};

	public static AchievementDescription RealContender = new AchievementDescription() {
		name = "Real Contender",
		achievementEvent = "Achievement.PointsMultiplier",
		prefsKey = "Achievement.PointsMultiplier",
		targetValue = 10,
		isIncremental = true,
		googlePlayId = "GOOGLE_PLAY_ACHIEVEMENT_ID_5",
		gameCenterId = "GAME_CENTER_ACHIEVEMENT_ID_5"
	};

	public static AchievementDescription[] GetDescriptions()
	{
		// A new array is built on each call, but its elements are the shared static instances, so
		// changing a field on one changes it for every caller.
		return new AchievementDescription[] {MissionsCompleted, WellEquiped, FairStart, DontGiveUp, RealContender};
	}

	public static void VerifyCompletionAfterStoreItemBuy()
	{
		int magnetPowerUp = GameStore.GameStoreManager.GetPowerUpOrConsumableNextIndex(GameStore.GameStoreManager.StoreItemType.MagnetPowerUp);
		int doubleCoinsPowerUp = GameStore.GameStoreManager.GetPowerUpOrConsumableNextIndex(GameStore.GameStoreManager.StoreItemType.DoubleCoinsPowerUp);
		int timeFreezePowerUp = GameStore.GameStoreManager.GetPowerUpOrConsumableNextIndex(GameStore.GameStoreManager.StoreItemType.TimeFreezePowerUp);

        // When no more of an item can be bought, its index is raised by one, so a sold-out item
        // whose next index is 2 counts as 3.
        if (!GameStore.GameStoreManager.CanBuyMore(GameStore.GameStoreManager.StoreItemType.MagnetPowerUp)) {
            magnetPowerUp++;
        }

        if (!GameStore.GameStoreManager.CanBuyMore(GameStore.GameStoreManager.StoreItemType.DoubleCoinsPowerUp)) {
            doubleCoinsPowerUp++;
        }

        if (!GameStore.GameStoreManager.CanBuyMore(GameStore.GameStoreManager.StoreItemType.TimeFreezePowerUp)) {
            timeFreezePowerUp++;
        }

		if(magnetPowerUp == 3 && doubleCoinsPowerUp == 3 && timeFreezePowerUp == 3)
		{
			// This string equals WellEquiped's achievementEvent, so the event completes that
			// achievement.
			EventTracker.Instance.SetEvent("Achievement.AllUpgraded", 1f);
		}
	}
}
