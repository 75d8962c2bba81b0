/*
 * Makes a breakable box. When the player's default collider enters its trigger and the player is
 * not tumbling, the box pushes the player back, fires its sound, message and events, turns off its
 * colliders, plays its particles and makes its sprites transparent. OnEnable restores the box for
 * reuse. Each physics step while the player is close, it switches collisions so the player either
 * lands on the solid platform collider or passes into the trigger.
 */
using UnityEngine;

public class WoodenBoxController : MonoBehaviour
{
	private ParticleSystem[] _particleSystems;

	private Collider2D[] _colliders;

	private BoxCollider2D _platform;
	private BoxCollider2D _trigger;

	private SpriteRenderer _spriteRenderer;
	private SpriteRenderer[] _childrenRenderers;

	private bool _exploded;

	private CircleCollider2D _playerDefaultCollider;

	private PlayerController _playerController;

	void Awake()
	{
		// In level edit mode nothing is cached, and OnEnable returns early the same way.
		if(LevelEditorGlobals.IsInEditMode)
		{
			return;
		}

		_particleSystems = GetComponentsInChildren<ParticleSystem>();

		for(int i = 0; i < _particleSystems.Length; i++)
		{
			_particleSystems[i].Stop();
			_particleSystems[i].renderer.sortingLayerName = "FX_particles";
		}

		_colliders = GetComponentsInChildren<Collider2D>();

		_spriteRenderer = GetComponent<SpriteRenderer>();

		_childrenRenderers = GetComponentsInChildren<SpriteRenderer>();

		_playerDefaultCollider = GameManager.Instance.GetPlayerDefaultCollider() as CircleCollider2D;

		_playerController = GameManager.Instance.GetPlayer().GetComponent<PlayerController>();
	}

	void OnEnable()
	{
		if(LevelEditorGlobals.IsInEditMode)
		{
			return;
		}

		if(_exploded)
		{
			_exploded = false;
		}

		for(int i = 0; i < _colliders.Length; i++)
		{
			if(!_colliders[i].enabled)
			{
				_colliders[i].enabled = true;
			}

			// The first non-trigger collider becomes the platform and the first trigger becomes
			// the trigger. Once found, they are kept across later re-enables.
			if(!_platform && !_colliders[i].isTrigger)
			{
				_platform = _colliders[i] as BoxCollider2D;
			}

			if(!_trigger && _colliders[i].isTrigger)
			{
				_trigger = _colliders[i] as BoxCollider2D;
			}
		}

		// Only a fully transparent sprite, as the explosion leaves it, is reset to opaque white.
		if(_spriteRenderer.color.a == 0)
		{
			_spriteRenderer.color = new Color(1, 1, 1, 1);
		}

		for(int i = 0; i < _particleSystems.Length; i++)
		{
			if(_particleSystems[i].isPlaying)
			{
				_particleSystems[i].Stop();
			}
		}

		for(int i = 0; i < _childrenRenderers.Length; i++)
		{
			if(_childrenRenderers[i].color.a == 0)
			{
				_childrenRenderers[i].color = new Color(1, 1, 1, 1);
			}
		}

		if(!_playerDefaultCollider)
		{
			_playerDefaultCollider = GameManager.Instance.GetPlayerDefaultCollider() as CircleCollider2D;
		}

		if(!_playerController)
		{
			_playerController = GameManager.Instance.GetPlayer().GetComponent<PlayerController>();
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.CompareTag(Tags.Player_DefaultCollider) && !_exploded && !_playerController.isTumbling)
		{
			// Pushes the player backward, opposite its facing direction, with a magnitude of 1000.
			Vector2 force = -_playerController.transform.right * 1000;
			_playerController.SendMessage("AddExternalForce", force);


			_exploded = true;

			MasterAudio.FireCustomEvent("OnWoodenBoxExplode");

			// Sends OnBoxCrashed, with this box as its argument, to this object and all its
			// children. Having no receiver is allowed.
			BroadcastMessage("OnBoxCrashed", this, SendMessageOptions.DontRequireReceiver);

			EventTracker.Instance.SetEvent("BoxCrashed", 1);

			// Only boxes with the wooden-box tag ask the player to play its smoke effect.
			if(gameObject.CompareTag(Tags.Obstacle_Box_Wood))
			{
				GameManager.Instance.GetPlayer().SendMessage("PlayBoxSmokeFX");
			}

			for(int i = 0; i < _colliders.Length; i++)
			{
				_colliders[i].enabled = false;
			}
			
			_spriteRenderer.color = new Color(1, 1, 1, 0);

			for(int i = 0; i < _particleSystems.Length; i++)
			{
				_particleSystems[i].Play();
			}

			for(int i = 0; i < _childrenRenderers.Length; i++)
			{
				_childrenRenderers[i].color = new Color(1, 1, 1, 0);
			}
		}
	}

	void FixedUpdate()
	{
		if(GameManager.Instance.GameState != GameState.Play)
		{
			return;
		}

		// The proximity test uses squared values. The box is handled only while the player is
		// within a quarter of its speed. For example, at speed 8 the threshold is 64/16 = 4, which
		// means a distance of 2 or less.
		var playerRBVel2 = _playerController.rigidbody2D.velocity.sqrMagnitude;
		float curThreshold = playerRBVel2 / 16;

		float playerBoxSqrMagnitude = (_playerController.transform.position - transform.position).sqrMagnitude;

		if(playerBoxSqrMagnitude > curThreshold)
		{
			return;
		}

		// The player's low point is its collider centre minus half the radius. The box's low point
		// is the bottom edge of its platform.
		float player_yPosWithOffset = _playerDefaultCollider.transform.position.y + _playerDefaultCollider.center.y - _playerDefaultCollider.radius / 2;
		float box_yPosWithOffset = transform.position.y + _platform.center.y - _platform.size.y / 2;

		// When the player is falling or resting on a platform and not rolling, the platform is
		// solid only if the player's low point is at or above the box bottom. Rising or rolling
		// always passes through the platform. The trigger is live exactly when the platform is
		// ignored.
		bool shouldIgnorePlatform = ((_playerController.rigidbody2D.velocity.y <= 0 || _playerController.isOnPlatform) && !_playerController.isRolling) ? player_yPosWithOffset < box_yPosWithOffset : true;
		bool shouldIgnoreTrigger = !shouldIgnorePlatform;

		Physics2D.IgnoreCollision(_playerDefaultCollider, _platform, shouldIgnorePlatform);
		Physics2D.IgnoreCollision(_playerDefaultCollider, _trigger, shouldIgnoreTrigger);
	}
}
