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
				typeof(ObjectTrackerManager), typeof(AchievementsManager));
			Obj("SelveFenAnalytics", null, Tags.AnalyticsObject, typeof(SelveFenAnalytics));
			Obj("LevelChunksManager", null, Tags.LevelChunksManager, typeof(LevelChunksManager));

			GameObject root = Obj("Player", null, Tags.Player);
			GameObject player = Obj("PlayerController", root.transform, Tags.Player_Controller, typeof(Rigidbody2D), typeof(PlayerController),
				typeof(PlayerScoreController), typeof(PlayerFXController));
			player.rigidbody2D.gravityScale = 1;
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
			Obj("CameraTarget", root.transform, Tags.Player_Camera_Target, typeof(CameraTargetController));

			GameManager game = managers.GetComponent<GameManager>();
			game.player = player;
			game.playerRenderer = sprite.GetComponent<SpriteRenderer>();
			game.playerDefaultCollider = defaultCollider.collider2D;

			GameObject camera = Camera2D("Main Camera", Tags.MainCamera);
			SmoothFollowCamera follow = camera.AddComponent<SmoothFollowCamera>();
			follow.followTarget = player;
			follow.enabled = false;
			camera.AddComponent<GamePlayCameraController>();

			GameObject jetFriend = Obj("JetFriend", null, Tags.JetFriend, typeof(JetFriendController));
			GameObject water = Obj("Water", null, Tags.Water, typeof(BoxCollider2D), typeof(WaterController));
			water.transform.position = new Vector3(0, -3, 0);
			((BoxCollider2D)water.collider2D).size = new Vector2(1000, 2);
			GameObject background = Obj("Background", null, Tags.BackgroundManager, typeof(BackgroundManager));
			background.GetComponent<BackgroundManager>().player = player;
			background.GetComponent<BackgroundManager>().water = water;

			foreach (GameObject top in new[] { managers, root, camera, jetFriend, water, background }) Fill(top);
		}

		static void Gui()
		{
			GameObject gui = Obj("GUIManager", null, Tags.GUIManager, typeof(GUIManager));
			GUIManager manager = gui.GetComponent<GUIManager>();
			manager.player = GameManager.Instance != null ? GameManager.Instance.player : GameObject.FindGameObjectWithTag(Tags.Player_Controller);
			manager.followCamera = UnityEngine.Object.FindObjectOfType<SmoothFollowCamera>();
			manager.jetFriend = GameObject.FindGameObjectWithTag(Tags.JetFriend);
			foreach (Type type in canvases)
			{
				string name = type.Name.Replace("Controller", "");
				FieldInfo tag = typeof(Tags).GetField(name) ?? typeof(Tags).GetField(name.Replace("Mission", "Missions"));
				Obj(name, gui.transform, tag != null ? (string)tag.GetValue(null) : null, typeof(Canvas), typeof(CanvasGroup), typeof(GraphicRaycaster), type);
			}
			GameObject tutorial = Obj("Tutorial", gui.transform, null, typeof(TutorialManager));
			tutorial.GetComponent<TutorialManager>().enabled = false;
			tutorial.GetComponent<TutorialManager>().player = manager.player;
			Fill(gui);
		}

		static void LevelEditor()
		{
		}

		static void RegisterPrefabs()
		{
		}
	}
}
