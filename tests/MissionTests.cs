/*
 * Checks mission progress, completion and level-ups by sending the GUI and camera messages the
 * game reacts to, tracker events, and button clicks through the host's command interpreter. Coin
 * balances are set by replacing the stored Player before the boot, since skipping a mission costs
 * coins. Earlier progress is seeded through PlayerPrefs keys that the boot reads.
 */
using Assets.Storage;
using Assets.Storage.Models;
using Host;
using UnityEngine;
using Xunit;

// Missions (jobs 16 and 17) through the game's own classes as the host joins them.
public class MissionTests
{
	/// <summary>
	/// Replaces the whole stored record, so every field but Coins takes Player's default.
	/// </summary>
	static void Coins(int coins) { GameStorageManager.Instance.Player = new Player { Coins = coins }; }

	static void Click(string button) { Commands.Run("click " + button, null); }

	/// <summary>
	/// Each button message is followed by the camera's animation-end message that completes the
	/// move; opening the store is what finishes the first runner mission.
	/// </summary>
	static void OpenStore()
	{
		TestGame.Send(Tags.GUIManager, "OnHomeScreenStoreButtonClicked");
		TestGame.Send(Tags.MainCamera, "CameraDownAnimationEnded");
		TestGame.Send(Tags.GUIManager, "OnStoreHomeButtonClicked");
		TestGame.Send(Tags.MainCamera, "CameraUpAnimationEnded");
	}

	[Fact]
	public void MissionsProgressCompleteAndRaiseTheLevel()
	{
		TestGame.Boot(() => { TestGame.TutorialPlayed(); Coins(2500); });
		Assert.Equal(1, MissionManager.Instance.Level);
		Assert.All(MissionManager.Instance.runnerMissions, m => Assert.False(m.IsFinished));

		OpenStore();
		Assert.True(MissionManager.GetRunnerMission(0).IsFinished);
		TestGame.Wait(0.1f);
		Assert.Equal("Open the store.", GameObject.FindGameObjectWithTag(Tags.GUI_Notification_PopUp).GetComponent<MissionNotificationPopup>().textLabel.text.Trim());
		// 4000 points leave the 10000-point mission unfinished; the further 6000 below reach the
		// target.
		EventTracker.Instance.SetEvent("PointsScored", 4000);
		Assert.False(MissionManager.GetRunnerMission(2).IsFinished);

		TestGame.Send(Tags.GUIManager, "OnMissionsButtonClicked");
		TestGame.Send(Tags.MainCamera, "CameraDownAnimationEnded");
		TestGame.Wait(0.5f);
		Assert.Equal("Score 10000 points in multiple runs (6000 points left)", Object.FindObjectOfType<MissionCanvasController>().missionItem3.missionText.text);
		EventTracker.Instance.SetEvent("PointsScored", 6000);
		Assert.True(MissionManager.GetRunnerMission(2).IsFinished);
		Assert.Equal(1, MissionManager.Instance.Level);

		// The skip costs 2000 of the 2500 coins and, with the other missions done, raises the
		// level to 2, saved under PlayerMissionLevelKey.
		Click("SkipMission2");
		Assert.Equal(500, GameStorageManager.Instance.Player.Coins);
		Assert.Equal(2, MissionManager.Instance.Level);
		Assert.Equal(2, PlayerPrefs.GetInt("PlayerMissionLevelKey"));
		Assert.Equal("2", Object.FindObjectOfType<MissionCanvasController>().missionLevelText.text);
		Assert.StartsWith("Collect 250 coins in a single run", Object.FindObjectOfType<MissionCanvasController>().missionItem1.missionText.text);

		// With 500 coins left the third mission stays unfinished and the notifications canvas
		// shows instead.
		Click("SkipMission3");
		Assert.False(MissionManager.GetRunnerMission(2).IsFinished);
		Assert.True(Object.FindObjectOfType<NotificationsCanvasController>().IsVisible);
	}

	[Fact]
	public void LaterLevelsMissionWithAnEarlierLevelsEventAndTargetStartsUnfinished()
	{
		// Level 3's checkpoint mission and two of level 7's missions are done; level 8 has a checkpoint mission of the same event and target.
		TestGame.Boot(() =>
		{
			TestGame.TutorialPlayed();
			Coins(2500);
			// Level 7 is stored, and each key, built from an event name and a target, is marked as
			// already notified.
			PlayerPrefs.SetInt("PlayerMissionLevelKey", 7);
			foreach (string key in new[] { "RideThroughCheckpoint_12", "LegendaryUnderwaterYoyoSpinning_2", "PointsScored_14000" }) PlayerPrefs.SetInt(key + "_Notification", 1);
			PlayerPrefs.Save();
		});
		TestGame.Send(Tags.GUIManager, "OnMissionsButtonClicked");
		TestGame.Send(Tags.MainCamera, "CameraDownAnimationEnded");
		TestGame.Wait(0.5f);
		// Skipping finishes level 7; level 8's checkpoint mission must not count the earlier mark
		// for the same event and target.
		Click("SkipMission3");
		Assert.Equal(8, MissionManager.Instance.Level);
		Assert.False(MissionManager.GetRunnerMission(2).IsFinished);
	}

	[Fact]
	public void CompletedMissionsShowOneByOneBeforeGameOver()
	{
		TestGame.Boot(TestGame.TutorialPlayed);
		OpenStore();
		TestGame.Send(Tags.GUIManager, "OnPlayButtonClicked");
		TestGame.Wait(1);
		// 200 points in a spin and 10000 points in the run, after the store was opened above.
		EventTracker.Instance.SetEvent("PointsInASpin", 200);
		EventTracker.Instance.SetEvent("PointsScored", 10000);
		TestGame.Send(Tags.GUIManager, "OnGameOver");
		TestGame.Wait(0.5f);

		CompletedMissionCanvasController screen = Object.FindObjectOfType<CompletedMissionCanvasController>();
		GameOverCanvasController gameOver = Object.FindObjectOfType<GameOverCanvasController>();
		Assert.True(screen.IsVisible);
		Assert.False(gameOver.IsVisible);
		Assert.Equal(1, screen.missionItemController.missionNumber);
		Assert.StartsWith("Score 150 points in a spin", screen.missionItemController.missionText.text);
		// Stands for the end of the item's animation, after which NextMission moves on.
		TestGame.Send("CompletedMissionCanvas", "ItemFinishedAnimation");

		Click("NextMission");
		TestGame.Send("CompletedMissionCanvas", "ItemFinishedAnimation");
		Assert.Equal(2, screen.missionItemController.missionNumber);
		Assert.StartsWith("Score 10000 points", screen.missionItemController.missionText.text);
		// The level stays at 1 while completed missions are still being shown.
		Assert.Equal(1, MissionManager.Instance.Level);

		Click("NextMission");
		Assert.False(screen.IsVisible);
		Assert.True(gameOver.IsVisible);
		// Only after the last completed mission has been shown does the level rise and game over
		// appear with a multiplier of 2.
		Assert.Equal(2, MissionManager.Instance.Level);
		Assert.Equal("2", gameOver.multiplierText.text);
	}
}
