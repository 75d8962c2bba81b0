// The prefab templates the game loads from Resources (engine assets that are not written): the level chunk, its
// elements in the folders LevelChunksManager pools, and the background scenery.
using System;
using UnityEngine;
using static Host.Wiring;

namespace Host
{
	public static partial class Game
	{
		const string Elements = "Prefabs/Gameplay/GameElements/";

		static void RegisterPrefabs()
		{
			Prefab("Prefabs/Gameplay/LevelChunkGeneration/LevelChunkController", null, null, g => g.AddComponent<LevelChunkController>());
			Prefab("Prefabs/GamePlay/Water_Splash", null, null, g => { Art(g, 1); g.AddComponent<Animator>(); });
			foreach (string name in new[] { "Palm_01", "Rock_01", "Boat_01" })
				Prefab("Prefabs/Gameplay/Background/SunnyIsland/Spawnable/" + name, null, null, g => Art(g, 2));

			Prefab(Elements + "Collectibles/Coin_Basic", Tags.Coin_Basic, null, g =>
			{
				Art(g, 0.5f);
				g.AddComponent<BasicCoinController>().clips = new[] { Clip("Spin", 4), Clip("Collected", 3) };
			});
			PowerUp<MagnetPowerUpController>("PowerUp_Magnet", Tags.PowerUps_Magnet, true);
			PowerUp<FrozenClockPowerUpController>("PowerUp_FrozenClock", Tags.PowerUps_FrozenClock, false);
			PowerUp<DoubleCoinsPowerUpController>("PowerUp_DoubleCoins", Tags.PowerUps_DoubleCoins, false);

			Prefab(Elements + "Obstacles/Boxes/Box_OnWater_Default", Tags.Obstacle_Box_Wood, Layers.Platforms_WoodenBox, g =>
			{
				Box(g, 1, 1, false);
				Box(g, 1.1f, 1.1f, true);
				Obj("Splinters", g.transform, null, typeof(ParticleSystem));
				g.AddComponent<WoodenBoxController>();
			});
			Prefab(Elements + "Obstacles/Boxes/IronBox_OnWater_Default", Tags.Obstacle_Box_Iron, Layers.Platforms_Default, g =>
			{
				Box(g, 1, 1, false);
				Box(g, 1.1f, 1.1f, true);
				g.AddComponent<IronBoxController>();
			});
			Prefab(Elements + "Obstacles/Isles/Island_Short_Default", Tags.Obstacle_Island, Layers.Platforms_Default, g => Box(g, 3, 1, false));
			// Laid at their PrefabOnWaterPosY: the island rises 0.5 above the water; its trees, 0.6 higher on the middle of its
			// top, are the collider that PlayerController names island_default_trees and hits as a platform. They are on the
			// wooden boxes' layer, which the player's checks take and the stunt trackers' rays do not: over the trees the
			// trackers still see the island, and a jump over them is no ride on a platform.
			Prefab(Elements + "Obstacles/Isles/Island_Tall_Default", Tags.Obstacle_Island, Layers.Platforms_Default, g =>
			{
				Box(g, 1.2f, 3.16f, false);
				Part(g, "island_default_trees", 0.4f, 0.6f, 1.88f, Layers.Platforms_WoodenBox);
			});
			// The deck (its solid top, 1 to 1.25 above the water) passes over a player on the water; the sorting trigger
			// spans from the water to the deck and is no surface to stand on.
			Prefab(Elements + "Obstacles/Platforms/Platform_OnWater_Default", Tags.Obstacle_Platform, null, g =>
			{
				Art(g, 4);
				Box(g, 4, 1.25f, true, 0.815f);
				Part(g, "Top", 4, 0.25f, 1.315f, Layers.Platforms_Default);
				g.AddComponent<PlatformSortingLayerController>();
			});
			Prefab(Elements + "Obstacles/Ramps/Ramp_OnWater_Default", Tags.Obstacle_Ramp, Layers.Platforms_Default, g =>
			{
				Box(g, 2, 0.8f, false);
				g.AddComponent<RampPlatformController>();
			});
			Ring("BonusRing_Speed", BonusRingController.RingBonusType.Speed, 500);
			Ring("BonusRing_Time", BonusRingController.RingBonusType.Time, 3);
			Prefab(Elements + "Obstacles/Bonus/Checkpoint_OnWater_Default", null, null, Checkpoint);
			Prefab(Elements + "Obstacles/Bombs/Bomb_OnWater_Default", Tags.Obstacle_Bomb, null, g =>
			{
				Art(g, 0.8f);
				g.AddComponent<Animator>();
				g.AddComponent<CircleCollider2D>().radius = 0.4f;
				g.AddComponent<BombController>();
			});
			Prefab(Elements + "Obstacles/Poles/WoodPole_OnWater", null, null, g => Art(g, 0.3f));
			// A bird a chunk may lay as decoration; it flies off as the player nears.
			Prefab(Elements + "Decorative/Birds_Default", null, null, g =>
			{
				Art(g, 0.5f);
				g.AddComponent<Animator>();
				g.AddComponent<BirdController>();
			});
			Prefab("Prefabs/GUI/MissionNotificationPopUp", Tags.GUI_Notification_PopUp, null, g =>
			{
				g.AddComponent<RectTransform>();
				g.AddComponent<Animator>();
				g.AddComponent<MissionNotificationPopup>().textLabel = Obj("Text", g.transform, null, typeof(UnityEngine.UI.Text)).GetComponent<UnityEngine.UI.Text>();
			});
		}

		static GameObject Prefab(string path, string tag, string layer, Action<GameObject> build)
		{
			GameObject template = EngineHost.CreateTemplate(path.Substring(path.LastIndexOf('/') + 1), g =>
			{
				if (tag != null) g.tag = tag;
				if (layer != null) g.layer = LayerMask.NameToLayer(layer);
				build(g);
			});
			EngineHost.RegisterPrefab(path, template);
			return template;
		}

		// Placeholder art of the given size in world units (sprites are not written).
		static Sprite Sprite(float size)
		{
			return UnityEngine.Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f), 4 / size);
		}

		static SpriteRenderer Art(GameObject go, float size)
		{
			SpriteRenderer renderer = Add<SpriteRenderer>(go);
			renderer.sprite = Sprite(size);
			return renderer;
		}

		static SpriteAnimator.Clip Clip(string name, int frames)
		{
			SpriteAnimator.Clip clip = new SpriteAnimator.Clip { name = name, frames = new Sprite[frames] };
			for (int i = 0; i < frames; i++) clip.frames[i] = Sprite(0.5f);
			return clip;
		}

		static void Box(GameObject go, float width, float height, bool trigger, float y = 0)
		{
			if (!trigger) Art(go, width);
			BoxCollider2D box = (BoxCollider2D)go.AddComponent(typeof(BoxCollider2D));
			box.size = new Vector2(width, height);
			box.center = new Vector2(0, y);
			box.isTrigger = trigger;
		}

		// A solid part of a piece, tagged as a platform and on the given layer, its centre y above the piece's pivot.
		static void Part(GameObject piece, string name, float width, float height, float y, string layer)
		{
			GameObject part = Obj(name, piece.transform, Tags.Obstacle_Platform, typeof(BoxCollider2D));
			part.layer = LayerMask.NameToLayer(layer);
			part.transform.localPosition = new Vector3(0, y, 0);
			((BoxCollider2D)part.collider2D).size = new Vector2(width, height);
		}

		static void PowerUp<T>(string name, string tag, bool particles) where T : PowerUpBaseController
		{
			Prefab(Elements + "PowerUps/" + name, tag, null, g =>
			{
				Art(g, 0.7f);
				Art(Obj("BG", g.transform, Tags.PowerUps_BG), 1);
				if (particles) Obj("FX", g.transform, null, typeof(ParticleSystem));
				g.AddComponent<FollowObject>();
				g.AddComponent<T>().radius = 0.4f;
			});
		}

		static void Ring(string name, BonusRingController.RingBonusType type, float value)
		{
			Prefab(Elements + "Obstacles/Bonus/" + name, null, null, g =>
			{
				g.AddComponent<Animator>();
				CircleCollider2D trigger = g.AddComponent<CircleCollider2D>();
				trigger.radius = 0.6f;
				trigger.isTrigger = true;
				BonusRingController ring = g.AddComponent<BonusRingController>();
				ring.bonusType = type;
				ring.bonusValue = value;
				ring.movementSpeed = 2;
				ring.movementAmplitude = 0.5f;
				ring.bgSprite = Art(Obj("Back", g.transform, null), 1.2f);
				ring.fgSprite = Art(Obj("Front", g.transform, null), 1.2f);
			});
		}

		static void Checkpoint(GameObject g)
		{
			g.AddComponent<CheckpointController>().timeBonus = 15;
			Color inactive = new Color(1, 1, 1, 0.3f);
			foreach (Type type in new[] { typeof(CheckpointTop), typeof(CheckpointBottom) })
			{
				GameObject arc = Obj(type.Name, g.transform, null, typeof(MeshFilter), typeof(MeshRenderer));
				arc.GetComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { new Vector3(-0.5f, 0, 0), new Vector3(-0.5f, 1, 0), new Vector3(0.5f, 0, 0), new Vector3(0.5f, 1, 0) } };
				Set(arc.AddComponent(type), "inactiveColor", inactive);
				Set(arc.GetComponent(type), "defaultColor", Color.white);
				Set(arc.GetComponent(type), "activatedColor", Color.green);
			}
			CheckpointMarkersController markers = Obj("Markers", g.transform, null).AddComponent<CheckpointMarkersController>();
			markers.highlightColor = Color.yellow;
			markers.defaultColor = Color.white;
			markers.inactiveColor = inactive;
			markers.topMarker = Art(Obj("Top", markers.transform, null), 0.5f);
			markers.bottomMarker = Art(Obj("Bottom", markers.transform, null), 0.5f);
			markers.clockMarker = Art(Obj("Clock", markers.transform, null), 0.5f);
			markers.secondsMarker = Art(Obj("Seconds", markers.transform, null), 0.5f);
			markers.topMarkerColorAnimator = markers.topMarker.gameObject.AddComponent<SpriteRendererColorAnimator>();
			markers.bottomMarkerColorAnimator = markers.bottomMarker.gameObject.AddComponent<SpriteRendererColorAnimator>();
			markers.clockColorAnimator = markers.clockMarker.gameObject.AddComponent<SpriteRendererColorAnimator>();
			markers.secondsColorAnimator = markers.secondsMarker.gameObject.AddComponent<SpriteRendererColorAnimator>();
		}
	}
}
