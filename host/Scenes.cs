// The game's two additive scenes, built in code: the world (managers, player, camera) and the GUI (GUIManager and its canvases).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static Host.Wiring;

namespace Host
{
	public static partial class Game
	{
		static readonly Type[] canvases = {
			typeof(HomeCanvasController), typeof(GetCoinsCanvasController), typeof(SettingsCanvasController), typeof(CreditsCanvasController),
			typeof(MissionCanvasController), typeof(StoreCanvasController), typeof(CoinsPacksCanvasController), typeof(PaymentCanvasController),
			typeof(PaymentLoadingCanvasController), typeof(HUDCanvasController), typeof(PauseCanvasController), typeof(GameOverCanvasController),
			typeof(CalendarCanvasController), typeof(CongratulationsCanvasController), typeof(LeagueSystemCanvasController),
			typeof(CompletedMissionCanvasController), typeof(MissionsCompletedCanvasController), typeof(NotificationsCanvasController),
			typeof(ManeuverCanvasController), typeof(UseConsumablesCanvasController), typeof(CheckpointIndicatorCanvasController),
			typeof(ImageIndicatorCanvasController),
		};

		static void World()
		{
			GameObject managers = Obj("GameManager", null, Tags.GameManager, typeof(GameManager), typeof(MissionManager), typeof(ScoreManager),
				typeof(AchievementsManager));
			Obj("SelveFenAnalytics", null, Tags.AnalyticsObject, typeof(SelveFenAnalytics));
			Obj("LevelChunksManager", null, Tags.LevelChunksManager, typeof(LevelChunksManager));

			// The stunt trackers hear the player's stumbles and bad touchdowns, which it sends upwards.
			GameObject root = Obj("Player", null, Tags.Player, typeof(ObjectTrackerManager));
			GameObject player = Obj("PlayerController", root.transform, Tags.Player_Controller, typeof(Rigidbody2D), typeof(PlayerController),
				typeof(PlayerScoreController), typeof(PlayerFXController), typeof(CollectibleTargetController));
			player.rigidbody2D.gravityScale = 1;
			player.GetComponent<CollectibleTargetController>().radius = 0.5f;
			GameObject sprite = Obj("Sprite", player.transform, Tags.Player_Sprite, typeof(SpriteRenderer), typeof(Animator), typeof(WoodySpriteController));
			Obj("GroundCheck", player.transform, Tags.GroundCheck).transform.localPosition = new Vector3(0, -0.5f, 0);
			Obj("RotationCheck", player.transform, Tags.RotationCheck).transform.localPosition = new Vector3(0.5f, 0, 0);
			GameObject defaultCollider = Obj("DefaultCollider", player.transform, Tags.Player_DefaultCollider, typeof(CircleCollider2D), typeof(Collision2DHandler));
			((CircleCollider2D)defaultCollider.collider2D).radius = 0.5f;
			GameObject waterCollider = Obj("WaterCollider", player.transform, Tags.Player_WaterCollider, typeof(BoxCollider2D), typeof(Collision2DHandler));
			Obj("BoxSmoke", player.transform, Tags.Player_FX_Box_Smoke_Shuriken, typeof(ParticleSystem));
			Obj("Trail", player.transform, Tags.Player_FX_Trail_Shuriken, typeof(ParticleSystem));
			Obj("WaterTrail", player.transform, Tags.Player_FX_WaterTrail, typeof(ParticleSystem));
			Obj("MagnetFX", player.transform, Tags.Player_FX_Magnet, typeof(ParticleSystem));
			// Under the player, whose collision broadcasts (OnPlayerCollidedWithObstacle) shake it and vibrate.
			Obj("CameraTarget", player.transform, Tags.Player_Camera_Target, typeof(CameraTargetController));
			Obj("DiveTrail", root.transform, null, typeof(TrailRenderer), typeof(ParticleSystem), typeof(WoodyOnDiveTrailController));
			// The spray the player leaves on the water; it hears OnPlayerJump.
			Obj("WaterSpray", player.transform, null, typeof(SpriteRenderer), typeof(Animator), typeof(WaterSprayController));

			GameManager game = managers.GetComponent<GameManager>();
			game.player = player;
			game.playerRenderer = sprite.GetComponent<SpriteRenderer>();
			game.playerDefaultCollider = defaultCollider.collider2D;

			GameObject camera = Camera2D("Main Camera", Tags.MainCamera);
			SmoothFollowCamera follow = camera.AddComponent<SmoothFollowCamera>();
			follow.followTarget = player;
			follow.enabled = false;
			camera.AddComponent<GamePlayCameraController>();
			// The dive muffles the sound through the camera's low pass filter (OnActivateLowpassFilter).
			camera.AddComponent<AudioLowPassFilter>();
			LowPassFilterController lowPass = camera.AddComponent<LowPassFilterController>();
			lowPass.targetCutoffFrequency = 800;
			lowPass.targetLowpassResonanceQ = 3;
			lowPass.animationTime = 0.5f;

			GameObject jetFriend = Obj("JetFriend", null, Tags.JetFriend, typeof(SpriteRenderer), typeof(JetFriendController));
			GameObject water = Obj("Water", null, Tags.Water, typeof(BoxCollider2D), typeof(WaterController), typeof(SpriteRenderer));
			water.layer = LayerMask.NameToLayer(Layers.Water);
			water.transform.position = new Vector3(0, -1, 0);
			((BoxCollider2D)water.collider2D).size = new Vector2(1000, 2);
			GameObject background = Obj("Background", null, Tags.BackgroundManager, typeof(BackgroundManager));
			background.GetComponent<BackgroundManager>().player = player;
			background.GetComponent<BackgroundManager>().water = water;
			background.GetComponent<BackgroundManager>().clouds = Obj("Clouds", background.transform, null, typeof(SpriteRenderer));
			background.GetComponent<BackgroundManager>().waves = Obj("Waves", background.transform, null, typeof(SpriteRenderer));

			// The references to the GUI are set when the GUI scene is built; PlayerScoreController adds its maneuvers in Awake.
			foreach (GameObject top in new[] { managers, root, camera, jetFriend, water, background }) Fill(top, "guiManager", "rollingManeuver");
		}

		static void Gui()
		{
			GameObject gui = Obj("GUIManager", null, Tags.GUIManager, typeof(Camera), typeof(GUIManager));
			gui.camera.orthographic = true;
			// The world's references to the GUI, which a scene file would hold across the two scenes.
			GameManager.Instance.guiManager = gui;
			GameManager.Instance.player.GetComponent<PlayerScoreController>().guiManager = gui.GetComponent<GUIManager>();
			GUIManager manager = gui.GetComponent<GUIManager>();
			manager.player = GameManager.Instance != null ? GameManager.Instance.player : GameObject.FindGameObjectWithTag(Tags.Player_Controller);
			manager.followCamera = UnityEngine.Object.FindObjectOfType<SmoothFollowCamera>();
			manager.jetFriend = GameObject.FindGameObjectWithTag(Tags.JetFriend);
			// Each canvas is tagged as the game names it, else by its name, so that the host can send to it.
			foreach (Type type in canvases)
			{
				string name = type.Name.Replace("Controller", "");
				FieldInfo tag = typeof(Tags).GetField(name) ?? typeof(Tags).GetField(name.Replace("Mission", "Missions"));
				Obj(name, gui.transform, tag != null ? (string)tag.GetValue(null) : name, typeof(Canvas), typeof(CanvasGroup), typeof(GraphicRaycaster), type);
			}
			HomeCanvasController home = gui.GetComponentInChildren<HomeCanvasController>();
			home.googleSignInButton = Obj("GoogleSignIn", home.transform, null, typeof(Button));
			home.googleSignOutButton = Obj("GoogleSignOut", home.transform, null, typeof(Button));
			// The daily reward: the calendar's and the gift's animators, and the confetti on the GUI camera.
			CalendarCanvasController calendarCanvas = gui.GetComponentInChildren<CalendarCanvasController>();
			calendarCanvas.playButton = Obj("PlayButton", calendarCanvas.transform, null, typeof(Image), typeof(Button)).GetComponent<Button>();
			calendarCanvas.playButton.image = calendarCanvas.playButton.GetComponent<Image>();
			GameObject calendar = Obj("CalendarAnimation", calendarCanvas.transform, "CalendarAnimation", typeof(Animator), typeof(CalendarAnimationController));
			calendar.GetComponent<CalendarAnimationController>().animator = calendar.GetComponent<Animator>();
			GameObject gift = Obj("Gift", gui.GetComponentInChildren<CongratulationsCanvasController>().transform, "Gift", typeof(Animator), typeof(CongratulationsAnimationController));
			gift.GetComponent<CongratulationsAnimationController>().animator = gift.GetComponent<Animator>();
			CameraParticlesController confetti = gui.AddComponent<CameraParticlesController>();
			confetti.canvas = gui.GetComponentInChildren<CongratulationsCanvasController>().GetComponent<Canvas>();
			confetti.confetti = new[] { Obj("Confetti", gui.transform, null, typeof(ParticleSystem)).GetComponent<ParticleSystem>() };
			confetti.confettiEmissionRateOn = 40;
			// The tutorial broadcasts its steps to the canvases and GUIManager sends it StartTutorial: it sits on the GUI object.
			TutorialManager tutorial = gui.AddComponent<TutorialManager>();
			tutorial.enabled = false;
			tutorial.player = manager.player;
			// The indicator canvas holds the countdown / time's-up text, the tutorial's explanation text and the power-up clock.
			Transform indicator = gui.GetComponentInChildren<ImageIndicatorCanvasController>().transform;
			Obj("CountDownText", indicator, null, typeof(TMPro.TextMeshProUGUI), typeof(ImageIndicatorController), typeof(TeleTypeEffect));
			Obj("ExplanationText", indicator, null, typeof(TMPro.TextMeshProUGUI), typeof(ExplanationTextController)).transform.localPosition = new Vector3(200, 150, 0);
			GameObject powerUps = Obj("PowerUpContainer", indicator, null, typeof(Animator), typeof(PowerUpContainerController));
			powerUps.GetComponent<PowerUpContainerController>().animatorController = powerUps.GetComponent<Animator>();
			indicator.GetComponent<ImageIndicatorCanvasController>()._powerupAnimator = powerUps.GetComponent<Animator>();
			Missions(gui);
			Store(gui.GetComponentInChildren<StoreCanvasController>());
			Screens(gui);
			Fill(gui);
			// The HUD's elements play their show-up animations when the HUD names them (AnimateElement).
			HUDCanvasController hud = gui.GetComponentInChildren<HUDCanvasController>();
			AnimatedElement(hud.pauseButton, "ButtonPauseNormal");
			AnimatedElement(hud.timerLabel, "ClockPauseShowUp");
			AnimatedElement(hud.coinsLabel, "CoinsPauseEnabled");
			AnimatedElement(hud.pointsLabel, "ScorePauseEnabled");
			// The continue heart counts down with its animator, whose last frame calls FinishedAnimation; the consumables' buttons.
			UseConsumablesCanvasController consumables = gui.GetComponentInChildren<UseConsumablesCanvasController>();
			Add<Animator>(consumables.continuePanel);
			Add<HeartConsumableController>(consumables.continuePanel);
			consumables.continuePanel.tag = "ContinueHeart";
			Obj("Button", consumables.headstartPanel.transform, null, typeof(Button));
			Obj("Button", consumables.doublescorePanel.transform, null, typeof(Button));
		}

		static void AnimatedElement(Component element, string name)
		{
			Add<Animator>(element.gameObject);
			Add<AnimatorElementController>(element.gameObject).animationElementName = name;
		}

		// The mission cards: three on the missions screen (with their skip buttons) and on the pause screen, one on the
		// completed-missions screen, whose own animator plays the card. The mission popups go on the canvas shown in runs.
		static void Missions(GameObject gui)
		{
			MissionCanvasController missions = gui.GetComponentInChildren<MissionCanvasController>();
			missions.missionItem1 = MissionItem(missions.transform, 0, true);
			missions.missionItem2 = MissionItem(missions.transform, 1, true);
			missions.missionItem3 = MissionItem(missions.transform, 2, true);
			PauseCanvasController pause = gui.GetComponentInChildren<PauseCanvasController>();
			pause.missionItem1 = MissionItem(pause.transform, 0, false);
			pause.missionItem2 = MissionItem(pause.transform, 1, false);
			pause.missionItem3 = MissionItem(pause.transform, 2, false);
			CompletedMissionCanvasController completed = gui.GetComponentInChildren<CompletedMissionCanvasController>();
			completed.tag = "CompletedMissionCanvas";
			gui.GetComponentInChildren<MissionsCompletedCanvasController>().tag = Tags.CompletedMissionsCanvas;
			completed.missionItemController = MissionItem(completed.transform, 0, false);
			completed.MissionItemAnimator = Add<Animator>(completed.gameObject);
			completed.gameObject.AddComponent<MissionItemAnimation>().canvasController = completed;
			Button(completed.transform, "NextMission", completed.NextButtonClicked);
		}

		static MissionItemController MissionItem(Transform canvas, int number, bool skip)
		{
			MissionItemController item = Obj("MissionItem" + (number + 1), canvas, null, typeof(MissionItemController)).GetComponent<MissionItemController>();
			item.missionNumber = number;
			if (skip) item.skipButton = Button(item.transform, "SkipMission" + (number + 1), item.OnPurchaseButtonClicked);
			return item;
		}

		// The store: a carousel of the store items with its arrows, the buy button, the level bars and the owned count.
		static void Store(StoreCanvasController store)
		{
			GameObject carousel = Obj("Carousel", store.transform, null);
			Transform items = Obj("Items", carousel.transform, null).transform;
			foreach (GameStore.GameStoreManager.StoreItemType type in Enum.GetValues(typeof(GameStore.GameStoreManager.StoreItemType)))
				Obj(type.ToString(), items, null, typeof(CanvasGroup), typeof(StoreCarouselItemInfo)).GetComponent<StoreCarouselItemInfo>().type = type;
			store.carousel = carousel.AddComponent<CarouselController>();
			store.carousel.itemContainer = items;
			store.carousel.alphaAnimationTime = 0.25f;
			Button(store.transform, "PreviousItem", store.carousel.GoToPreviousItem);
			Button(store.transform, "NextItem", store.carousel.GoToNextItem);
			Button(store.transform, "BuyItem", store.OnBuyButtonClicked);
			GameObject bar = Obj("UpgradeBar", store.transform, null);
			bar.SetActive(false);
			ShopScreenUpgradeBarController bars = bar.AddComponent<ShopScreenUpgradeBarController>();
			bars.bar1 = Obj("Bar1", bar.transform, null, typeof(Image)).GetComponent<Image>();
			bars.bar2 = Obj("Bar2", bar.transform, null, typeof(Image)).GetComponent<Image>();
			bars.bar3 = Obj("Bar3", bar.transform, null, typeof(Image)).GetComponent<Image>();
			bars.background = Obj("Background", bar.transform, null, typeof(Image)).GetComponent<Image>();
			bar.SetActive(true);
			Obj("ConsumableCount", store.transform, null, typeof(ShopScreenConsumableCountController));
		}
	}
}
