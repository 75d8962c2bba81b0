using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Storage;
using GameStore;
using GooglePlayGames;
using Host;
using TMPro;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// A run (jobs 7-15): played through the game's own classes as the host joins them; contacts and triggers sent as physics would.
public class RunTests
{
	static GameManager Game { get { return GameManager.Instance; } }
	static PlayerController Player { get { return Game.player.GetComponent<PlayerController>(); } }
	static TextMeshProUGUI Indicator { get { return Object.FindObjectOfType<ImageIndicatorController>().GetComponent<TextMeshProUGUI>(); } }

	// Boots with the tutorial played and starts a run (after home, if given, ran on the Home screen); with countdown, waits
	// until it is over.
	static void Play(bool countdown = true, Action home = null)
	{
		TestGame.Boot(TestGame.TutorialPlayed);
		if (home != null) home();
		TestGame.Send(Tags.GUIManager, "OnPlayButtonClicked");
		if (countdown) Run(6.5f);
	}

	// Frames as the host runs them (with the water's contacts, see Host.Contacts).
	static void Run(float seconds) { TestGame.Wait(seconds); }

	static void WaitFor(Func<bool> condition, float seconds)
	{
		for (float t = 0; t < seconds && !condition(); t += Commands.FrameTime) Run(Commands.FrameTime);
		Assert.True(condition());
	}

	[Fact]
	public void StartRunCountsDownStartsTheClockLaysChunksAndShowsAnAdEveryThirdRun()
	{
		Play(false, () => AdColonyManager.Instance.RunCountsControl = 0);
		Assert.Equal("5", Indicator.text);
		Assert.True(Player.blockInput);
		Assert.False(Game.RunClock);
		Assert.Empty(Object.FindObjectsOfType<LevelChunkController>());

		WaitFor(() => Indicator.text == "Go!", 5.1f);
		Assert.True(Indicator.maxVisibleCharacters < 3);
		Run(1.2f);
		Assert.Equal("", Indicator.text);
		Assert.True(Game.RunClock);
		Assert.False(Player.blockInput);
		Assert.NotEmpty(Object.FindObjectsOfType<LevelChunkController>());
		Run(1);
		Assert.True(Game.RemainingTime < 15);

		for (int run = 2; run <= 3; run++)
		{
			Click("OnPauseClicked");
			Click("OnPauseScreenRestartButtonClicked");
		}
		Assert.Single(AdColony.ShownAds);
		Assert.Equal(0, AdColonyManager.Instance.RunCountsControl);
		Assert.Equal(GameState.Play, Game.GameState);
		Assert.Equal("5", Indicator.text);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void BirdsAheadFlyOffAndTheSceneryKeepsItsSpacingAsItScrolls()
	{
		Play();
		LevelChunksManager.Instance.RemoveChunks();
		GameObject[] birds = new[] { 3f, 4, 5, 6 }.Select(dx => Place("Decorative/Birds_Default", dx, 1)).ToArray();
		float y = birds[0].transform.position.y;
		Run(3);
		Assert.All(birds, bird => Assert.True(bird.transform.position.y > y + 5));

		// A piece that leaves the view on the left comes back 2 to 7.5 right of the rightmost one, where that one is now.
		Game.RemainingTime = 30;
		Run(20);
		float[] xs = Object.FindObjectOfType<BackgroundManager>().transform.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.name.EndsWith("_01"))
			.Select(t => t.localPosition.x).OrderBy(x => x).ToArray();
		Assert.Equal(10, xs.Length);
		Assert.All(xs.Skip(1).Zip(xs, (right, left) => right - left), gap => Assert.InRange(gap, 2, 7.5f));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	const string Elements = "Prefabs/Gameplay/GameElements/";

	// A chunk element placed at the player's position plus offset (as a chunk lays it from its pool).
	static GameObject Place(string prefab, float dx = 0, float dy = 0)
	{
		GameElementsPoolManager pools = GameElementsPoolManager.Instance;
		return pools.GetObjectOfPrefabType(Path.GetFileName(prefab), null, Game.player.transform.position + new Vector3(dx, dy, 0))
			?? pools.GetObjectOfPrefabType(Resources.Load<GameObject>(Elements + prefab), null, Vector3.zero);
	}

	// A piece laid on the water dx ahead of the player, at the height a chunk gives it (PrefabsSpecifics.PrefabOnWaterPosY).
	static GameObject OnWater(string prefab, float dx)
	{
		return Place(prefab, dx, PrefabsSpecifics.PrefabOnWaterPosY(prefab) - Game.player.transform.position.y);
	}

	// What a button of the GUI does: its message broadcast from the GUI root, which the screens' own handlers also hear.
	static void Click(string message)
	{
		GUIManager.Instance.BroadcastMessage(message);
		Run(0.1f);
	}

	// A bomb in the player's path; the host's frames deliver the contact.
	static void HitBomb()
	{
		Place("Obstacles/Bombs/Bomb_OnWater_Default", 0.5f);
		Run(0.2f);
	}

	[Fact]
	public void GameOverShowsScoreKeepsTheBestAddsRunCoinsAndReportsTheScore()
	{
		Play();
		LevelChunksManager.Instance.RemoveChunks();
		Place("Collectibles/Coin_Basic");
		Run(0.1f);
		Assert.Equal(1, ScoreManager.Instance.totalCoinsCollected);
		Game.RemainingTime = 0.5f;
		WaitFor(() => Indicator.text == "Time's Up!", 1);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Indicator.maxVisibleCharacters < 10);
		Run(1);
		Assert.True(Indicator.maxVisibleCharacters >= 10);
		Run(2.5f);
		GameOverCanvasController over = Object.FindObjectOfType<GameOverCanvasController>();
		Assert.Equal("GameOver", TestGame.CurrentScreen());
		Assert.True(over.IsVisible);
		int score = ScoreManager.Instance.totalScore;
		Assert.True(score > 0);
		Assert.Equal(score.ToString(), over.scoreText.text);
		Assert.Equal(score.ToString(), over.highscoreText.text);
		Assert.Equal(score, GameStorageManager.Instance.HighScore.Score);
		Assert.Equal(1, GameStorageManager.Instance.Player.Coins);
		Assert.Equal(score, PlayGamesPlatform.ReportedScores.Single().score);

		// A second chance: the bomb shows the continue heart, continuing refills the clock; the next bomb ends the run.
		GameStoreManager.AddConsumable(GameStoreManager.StoreItemType.SecondChanceConsumable);
		Click("OnGameOverScreenRestartButtonClicked");
		Run(6.5f);
		HitBomb();
		UseConsumablesCanvasController consumables = Object.FindObjectOfType<UseConsumablesCanvasController>();
		Assert.True(consumables.continuePanel.activeSelf);
		Assert.Equal(GameState.Pause, Game.GameState);
		consumables.OnContinueClicked();
		Run(1);
		Assert.Equal(GameState.Play, Game.GameState);
		Assert.True(Game.RunClock);
		Assert.InRange(Game.RemainingTime, 13.5f, 14.5f);
		Assert.Equal(0, GameStorageManager.Instance.GetTotalItemCount(GameStoreManager.StoreItemType.SecondChanceConsumable));
		HitBomb();
		Assert.Equal("Game Over!", Indicator.text);
		Run(3.5f);
		Assert.Equal("GameOver", TestGame.CurrentScreen());

		// Home shows the best score kept in this session.
		Click("OnGameOverScreenHomeButtonClicked");
		Assert.Equal(GameStorageManager.Instance.HighScore.Score.ToString(), Object.FindObjectOfType<HomeCanvasController>().scoreLabel.text);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	static void Paused(bool paused)
	{
		Assert.Equal(paused ? "Pause" : "Game", TestGame.CurrentScreen());
		Assert.Equal(paused ? 0 : 1, Time.timeScale);
		Assert.Equal(!paused, Game.RunClock);
		Assert.Equal(paused, Object.FindObjectOfType<PauseCanvasController>().IsVisible);
	}

	[Fact]
	public void PauseByButtonBackKeyOrFocusLossResumesRestartsAndGoesHome()
	{
		Play();
		Click("OnPauseClicked");
		Paused(true);
		Assert.False(Object.FindObjectOfType<HUDCanvasController>().IsVisible);
		float left = Game.RemainingTime;
		Run(2);
		Assert.Equal(left, Game.RemainingTime);
		EngineHost.PressKey(KeyCode.Escape);
		Run(0.5f);
		Paused(false);
		EngineHost.PressKey(KeyCode.Escape);
		Run(0.5f);
		Paused(true);
		Click("OnPauseScreenResumeButtonClicked");
		Run(0.5f);
		Paused(false);
		EngineHost.SendFocus(false);
		Run(0.5f);
		Paused(true);

		Click("OnPauseScreenRestartButtonClicked");
		Assert.Equal("5", Indicator.text);
		Assert.Equal(0, ScoreManager.Instance.totalScore);
		Assert.True(Game.player.transform.position.x < 1);
		Run(6.5f);
		Paused(false);
		Click("OnPauseClicked");
		Click("OnPauseScreenHomeButtonClicked");
		Run(1);
		Assert.Equal("Home", TestGame.CurrentScreen());
		Assert.Equal(GameState.Home, Game.GameState);
		Assert.Empty(Object.FindObjectsOfType<LevelChunkController>());
		Assert.False(Object.FindObjectOfType<PauseCanvasController>().IsVisible);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void HeadStartSpeedsThePlayerForFiveSecondsWithMoreTime()
	{
		Play(false, () => GameStoreManager.AddConsumable(GameStoreManager.StoreItemType.HeadStartConsumable));
		Object.FindObjectOfType<UseConsumablesCanvasController>().OnHeadStartClicked();
		Run(6.5f);
		Assert.Equal(0, GameStorageManager.Instance.GetTotalItemCount(GameStoreManager.StoreItemType.HeadStartConsumable));
		Assert.Equal(14, Player.minimunSpeed);
		Assert.InRange(Game.RemainingTime, 24, 25);
		Run(5);
		Assert.Equal(PlayerController.initialMinimunSpeed, Player.minimunSpeed);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	static void Press(bool down)
	{
		EngineHost.SetMousePosition(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
		EngineHost.SetMouseButton(0, down);
		Run(Commands.FrameTime);
	}

	// The highest the player gets within the time.
	static float Peak(float seconds)
	{
		float top = float.MinValue;
		for (float t = 0; t < seconds; t += Commands.FrameTime)
		{
			Run(Commands.FrameTime);
			top = Math.Max(top, Game.player.transform.position.y);
		}
		return top;
	}

	[Fact]
	public void PlayerJumpsLongJumpsSpinsDivesSurfacesLandsAndRecoversFromATumble()
	{
		Play();
		Assert.True(Player.canJump);
		float ground = Game.player.transform.position.y;
		Press(true);
		Press(false);
		Assert.True(Player.isJumping);
		float tap = Peak(1.5f) - ground;
		Assert.True(Player.canJump);
		Press(true);
		float hold = Peak(0.6f);
		Press(false);
		hold = Math.Max(hold, Peak(1.5f)) - ground;
		Assert.True(hold > tap * 1.5f);
		Assert.True(Player.canJump);

		// A tap in the air jumps again and spins while held; spinning into the water dives; let go, the player surfaces.
		Press(true);
		Press(false);
		Run(0.2f);
		Press(true);
		Assert.True(Player.isDoubleJumping && Player.isRolling);
		WaitFor(() => Player.isUnderWater, 2);
		Press(false);
		WaitFor(() => !Player.isUnderWater, 3);
		Assert.True(Player.isJumping);
		Assert.True(Game.player.rigidbody2D.velocity.y >= 5);
		WaitFor(() => Player.canJump, 3);

		// A jump onto a platform lands on it.
		Press(true);
		OnWater("Obstacles/Platforms/Platform_OnWater_Default", 4.5f);
		Run(0.6f);
		Press(false);
		WaitFor(() => EventTracker.Instance.IsEventActivated("LandedOnPlatform"), 2);
		Assert.True(Player.isOnPlatform);
		WaitFor(() => Player.canJump && !Player.isOnPlatform, 3);

		// An island in the path tumbles the player; on the water it recovers.
		Tumble();
		WaitFor(() => !Player.isRecovering && !Player.isTumbling, 3);

		// A dive that ends while its particles still fade in leaves them off.
		TestGame.Send(Tags.Player, "OnPlayerDiveStart");
		TestGame.Send(Tags.Player, "OnPlayerDiveEnd");
		Run(1.5f);
		Assert.Equal(0, Object.FindObjectOfType<WoodyOnDiveTrailController>().particleSystem.emissionRate);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void TutorialOnTheFirstRunStepsByDistanceStartsTheClockAndHandsOverToNormalPlay()
	{
		TestGame.Boot();
		TestGame.Send(Tags.GUIManager, "OnPlayButtonClicked");
		Assert.True(GameManager.IsOnTutorial);
		Assert.Equal("", Indicator.text);
		TextMeshProUGUI text = Object.FindObjectOfType<ExplanationTextController>().GetComponent<TextMeshProUGUI>();
		Run(3.5f);
		Assert.StartsWith("<color=#DD4411>Tap</color> to jump", text.text);
		Assert.True(text.transform.localPosition.x > 0);
		Assert.False(Game.RunClock);
		WaitFor(() => TutorialManager.Instance.TutorialState == TutorialStateEnum.DoubleJump, 20);
		Assert.Equal("", text.text);
		WaitFor(() => TutorialManager.Instance.TutorialState == TutorialStateEnum.Time, 40);
		Run(2.5f);
		Assert.True(Game.RunClock);
		Assert.True(Object.FindObjectOfType<HUDCanvasController>().IsVisible);
		Assert.StartsWith("You have", text.text);
		Assert.True(text.transform.localPosition.x < 0);

		WaitFor(() => !GameManager.IsOnTutorial, 30);
		Assert.Equal(TutorialStateEnum.End, TutorialManager.Instance.TutorialState);
		Assert.True(GameStorageManager.Instance.Settings.HasPlayedTutorial);
		Assert.InRange(Game.RemainingTime, 19.5f, 20);
		Run(2);
		Assert.True(Game.RunClock);
		Assert.True(ScoreManager.Instance.totalScore > 0);

		// Replayed from the settings, it starts again from its first step.
		Click("OnPauseClicked");
		Click("OnPauseScreenHomeButtonClicked");
		Object.FindObjectOfType<SettingsCanvasController>().SendMessage("OnTutorialButtonClicked");
		TestGame.Send(Tags.MainCamera, "CameraUpAnimationEnded");
		Run(4);
		Assert.Equal("Game", TestGame.CurrentScreen());
		Assert.True(GameManager.IsOnTutorial);
		Assert.Equal(TutorialStateEnum.Tap, TutorialManager.Instance.TutorialState);
		Assert.StartsWith("<color=#DD4411>Tap</color> to jump", text.text);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void SpinScoresByDistanceWithItsTrickTextDoubledByTheDoubleScore()
	{
		Play(false, () => GameStoreManager.AddConsumable(GameStoreManager.StoreItemType.PointsMultiplierConsumable));
		Object.FindObjectOfType<UseConsumablesCanvasController>().On2xScoreClicked();
		Run(6.5f);
		Assert.Equal("x2", Object.FindObjectOfType<HUDCanvasController>().multiplierLabel.text);
		int distance = ScoreManager.Instance.totalScore;
		Run(1);
		Assert.True(ScoreManager.Instance.totalScore > distance);

		ManeuverText trick = Object.FindObjectOfType<ManeuverText>();
		Press(true);
		Press(false);
		Run(0.2f);
		Press(true);
		Run(0.6f);
		Press(false);
		int before = ScoreManager.Instance.totalScore;
		WaitFor(() => !Object.FindObjectOfType<RollingManeuver>().IsStarted(), 3);
		Assert.Equal("Spinning", trick.descriptionText.text);
		int points = int.Parse(trick.pointsText.text.TrimStart('+'));
		Assert.True(points > 0 && points % 10 == 0);
		Assert.True(ScoreManager.Instance.totalScore - before >= points);

		// Spinning on into the water scores an underwater spin, its tier by distance.
		Run(0.5f);
		Press(true);
		Press(false);
		Run(0.2f);
		Press(true);
		WaitFor(() => Player.isUnderWater, 2);
		Press(false);
		WaitFor(() => !Object.FindObjectOfType<UnderWaterSpinningManeuver>().IsStarted(), 5);
		Assert.Equal("Good Underwater Spinning", trick.descriptionText.text);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	// A double jump held into a spin; the spin scores from 2.5 units on, so the trick text shows (at the head start's
	// speed within half a second).
	static void Spin()
	{
		Press(true);
		Press(false);
		Run(0.2f);
		Press(true);
	}

	[Fact]
	public void TrickTextShowsTheNextTrickSoonAfterAHideAndAfterACancel()
	{
		Play(false, () => GameStoreManager.AddConsumable(GameStoreManager.StoreItemType.HeadStartConsumable));
		Object.FindObjectOfType<UseConsumablesCanvasController>().OnHeadStartClicked();
		Run(6.5f);
		LevelChunksManager.Instance.RemoveChunks();
		TextMeshProUGUI trick = Object.FindObjectOfType<ManeuverText>().descriptionText;
		RollingManeuver rolling = Object.FindObjectOfType<RollingManeuver>();

		// The landing hides the text after a second; a spin within that second keeps it shown.
		Spin();
		Run(0.3f);
		Press(false);
		WaitFor(() => !rolling.IsStarted(), 3);
		Spin();
		Run(1.3f);
		Assert.True(rolling.IsStarted());
		Assert.Equal(1, trick.color.a);
		Press(false);

		// A spin cut short by an island turns the text red and hides it; the next spin shows again.
		WaitFor(() => Player.canJump && trick.color.a == 0, 5);
		Spin();
		WaitFor(() => trick.color.a == 1, 2);
		Place("Obstacles/Isles/Island_Tall_Default", 0.5f);
		WaitFor(() => Player.isTumbling || Player.isRecovering, 1);
		Press(false);
		WaitFor(() => Player.canJump && trick.color.a == 0, 3);
		Spin();
		WaitFor(() => rolling.IsStarted() && trick.color.a == 1, 2);
		Press(false);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void CoinsAndPowerUpsMagnetDoubleCoinsFrozenClockAndExpiry()
	{
		Play();
		LevelChunksManager.Instance.RemoveChunks();
		Place("Collectibles/Coin_Basic", 0.3f, 1.2f);
		Run(0.5f);
		Assert.Equal(0, ScoreManager.Instance.totalCoinsCollected);

		Place("PowerUps/PowerUp_Magnet");
		Run(0.1f);
		Assert.Equal(Tags.PowerUps_Magnet, PowerUpsManager.Instance.GetCurrentActivePowerUpTag());
		Assert.True(PowerUpsManager.Instance.PowerUpClock.MagnetImage.enabled);
		Place("Collectibles/Coin_Basic", 0.3f, 1.2f);
		Run(1.5f);
		Assert.Equal(1, ScoreManager.Instance.totalCoinsCollected);

		Place("PowerUps/PowerUp_DoubleCoins");
		Run(0.1f);
		Assert.Equal(Tags.PowerUps_DoubleCoins, PowerUpsManager.Instance.GetCurrentActivePowerUpTag());
		Place("Collectibles/Coin_Basic");
		Run(0.1f);
		Assert.Equal(3, ScoreManager.Instance.totalCoinsCollected);

		Place("PowerUps/PowerUp_FrozenClock");
		Run(0.1f);
		Assert.False(Game.RunClock);
		float left = Game.RemainingTime;
		Run(9);
		Assert.Equal(left, Game.RemainingTime);
		Run(1.5f);
		Assert.Equal("", PowerUpsManager.Instance.GetCurrentActivePowerUpTag());
		Assert.True(Game.RunClock);
		Assert.True(Game.RemainingTime < left);

		// The replaced and the expired power-ups are back in their pools once each, also after their pooling delay.
		Run(2.5f);
		var pools = (Dictionary<string, GameElementPool>)typeof(GameElementsPoolManager).GetField("gameElementPools", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameElementsPoolManager.Instance);
		Assert.All(pools.Values, pool => Assert.Equal(pool.objectArray.Count, pool.objectArray.ToArray().Distinct().Count()));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void BonusRingsCheckpointsAndBoxesAsThePlayerMeetsThem()
	{
		Play();
		LevelChunksManager.Instance.RemoveChunks();
		float left = Game.RemainingTime;
		Place("Obstacles/Bonus/BonusRing_Time", 0.5f);
		Run(0.3f);
		Assert.InRange(Game.RemainingTime, left + 2.5f, left + 3);
		Place("Obstacles/Bonus/BonusRing_Speed", 0.5f);
		Run(0.3f);
		Assert.True(Game.player.rigidbody2D.velocity.x > PlayerController.initialMinimunSpeed + 0.1f);

		int score = ScoreManager.Instance.totalScore;
		left = Game.RemainingTime;
		Place("Obstacles/Bonus/Checkpoint_OnWater_Default", 0.2f);
		Run(0.1f);
		Assert.InRange(Game.RemainingTime, 14.8f, 15);
		Assert.True(ScoreManager.Instance.totalScore - score >= Mathf.FloorToInt(left * 50) - 5);

		// Boxes break on the player's default collider (the iron box measures it as the circle it is); wood pushes back.
		foreach (string box in new[] { "Box_OnWater_Default", "IronBox_OnWater_Default" })
		{
			GameObject obstacle = Place("Obstacles/Boxes/" + box, 1.5f, 0.3f);
			Run(0.3f);
			Assert.All(obstacle.GetComponentsInChildren<Collider2D>(), c => Assert.False(c.enabled));
			Assert.Equal(0, obstacle.GetComponent<SpriteRenderer>().color.a);
		}
		Assert.True(Player.externalForceApplied);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	class Events : List<string>, IEventObserver
	{
		public void ReceiveEvent(string name, float value) { Add(name); }
	}

	// An island in the player's path, which it runs into and tumbles (on the water it recovers at once).
	static GameObject Tumble()
	{
		GameObject island = OnWater("Obstacles/Isles/Island_Tall_Default", 2);
		WaitFor(() => Player.isRecovering, 1);
		return island;
	}

	// Starts a run on the open water, with a tracker of the events.
	static Events PlayOnOpenWater()
	{
		Play();
		LevelChunksManager.Instance.RemoveChunks();
		Events events = new Events();
		EventTracker.Instance.AddObserver(events);
		return events;
	}

	[Fact]
	public void AHighJumpOverARampIsNoRampJump()
	{
		Events events = PlayOnOpenWater();
		Press(true);
		OnWater("Obstacles/Ramps/Ramp_OnWater_Default", 2);
		Run(0.6f);
		Press(false);
		WaitFor(() => Player.canJump, 2);
		Run(0.5f);
		Assert.DoesNotContain("JumpOverRamp", events);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void AJumpThatJustTouchesTheTreesSideHitsThem()
	{
		Events events = PlayOnOpenWater();
		OnWater("Obstacles/Isles/Island_Tall_Default", 2.44f);
		Press(true);
		Press(false);
		WaitFor(() => events.Contains("HitTree"), 1);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void StuntsOverIslandRampAndPlatformsFireTheirEventsInEachRun()
	{
		// A run that ends just after a tumble: the next run's island jumps still count.
		Play();
		Run(3);
		Tumble().SetActive(false);
		Click("OnPauseClicked");
		Click("OnPauseScreenRestartButtonClicked");
		Run(6.5f);
		LevelChunksManager.Instance.RemoveChunks();
		Events events = new Events();
		EventTracker.Instance.AddObserver(events);

		// The pieces where a chunk lays them: a held jump clears the island and lands on the platform's deck, the water
		// carries the player under the deck, and a short jump at the ramp's speed runs into the island's trees.
		OnWater("Obstacles/Isles/Island_Tall_Default", 2.5f);
		Press(true);
		Run(0.6f);
		Press(false);
		WaitFor(() => events.Contains("JumpOverIsland"), 2);
		WaitFor(() => Player.canJump, 2);
		Press(true);
		OnWater("Obstacles/Platforms/Platform_OnWater_Default", 4.5f);
		Run(0.6f);
		Press(false);
		WaitFor(() => events.Contains("RideOnPlatforms"), 3);
		WaitFor(() => Player.canJump && !Player.isOnPlatform, 3);
		OnWater("Obstacles/Platforms/Platform_OnWater_Default", 2.5f);
		WaitFor(() => events.Contains("RideUnderPlatfowmWhileTouchingWater"), 3);
		OnWater("Obstacles/Ramps/Ramp_OnWater_Default", 0.5f);
		WaitFor(() => events.Contains("RampExit"), 2);
		Press(true);
		Press(false);
		Run(0.2f);
		Press(true);
		Run(0.6f);
		Press(false);
		WaitFor(() => events.Contains("SpinAfterJumpOverRamp"), 3);
		WaitFor(() => Player.canJump, 2);
		OnWater("Obstacles/Isles/Island_Tall_Default", 2.3f);
		Press(true);
		Press(false);
		WaitFor(() => events.Contains("HitTree"), 1);
		Assert.Equal(0, EngineHost.ExceptionCount);
		Assert.Equal(0, EngineHost.ErrorCount);
	}
}
