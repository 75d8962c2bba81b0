/*
 * Runs a box that the player can stand on from above or smash by hitting it from below or while
 * rolling. Awake caches the box's colliders and renderers plus the player's circle collider and
 * controller. OnEnable then picks the solid platform collider and the trigger collider from the
 * children and restores a crashed box. Each physics step, FixedUpdate lets the player's circle
 * touch only one of those two colliders. Touching the trigger crashes the box by disabling its
 * colliders and fading its sprites, without deactivating the object.
 */
using UnityEngine;

public class IronBoxController : MonoBehaviour {

    private Collider2D[] _colliders;
    private BoxCollider2D _platform;
    private BoxCollider2D _trigger;
    private SpriteRenderer _spriteRenderer;
    private SpriteRenderer[] _childrenRenderers;

    private CircleCollider2D _playerDefaultCollider;
    private PlayerController _playerController;

    void Awake()
    {
        if (LevelEditorGlobals.IsInEditMode) return; // nothing is set up in the level editor, as for the wooden box
        _colliders = GetComponentsInChildren<Collider2D>();   

        _spriteRenderer = GetComponent<SpriteRenderer>();
		_childrenRenderers = GetComponentsInChildren<SpriteRenderer>();

		_playerDefaultCollider = GameManager.Instance.GetPlayerDefaultCollider() as CircleCollider2D;
		_playerController = GameManager.Instance.GetPlayer().GetComponent<PlayerController>();
    }

    void OnEnable()
    {
        if (LevelEditorGlobals.IsInEditMode) return;
        for (int i = 0; i < _colliders.Length; i++)
        {
            if (!_colliders[i].enabled)
                _colliders[i].enabled = true;

            // The first solid collider becomes the platform and the first trigger becomes the
            // trigger; both stay set across later enables. The cast gives null if the collider is
            // not a BoxCollider2D.
            if (!_platform && !_colliders[i].isTrigger)
                _platform = _colliders[i] as BoxCollider2D;

            if (!_trigger && _colliders[i].isTrigger)
                _trigger = _colliders[i] as BoxCollider2D;
        }

        // Zero alpha marks a box faded by a crash, so it is made opaque again.
        if (_spriteRenderer.color.a == 0f)
            _spriteRenderer.color = new Color(1f, 1f, 1f, 1f);

		for(int i = 0; i < _childrenRenderers.Length; i ++)
		{
			if (_childrenRenderers[i].color.a == 0f)
            	_childrenRenderers[i].color = new Color(1f, 1f, 1f, 1f);
		}

        // Fetched again in case Awake ran before the player was available or the cached object was
        // destroyed.
        if (!_playerDefaultCollider)
            _playerDefaultCollider = GameManager.Instance.GetPlayerDefaultCollider() as CircleCollider2D;

        if (!_playerController)
            _playerController = GameManager.Instance.GetPlayer().GetComponent<PlayerController>();
    }

    /// <summary>
    /// Crashing sends OnBoxCrashed to this object and its children, then hides the box by turning
    /// off all colliders and zeroing sprite alpha. OnEnable reverses this.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag(Tags.Player_DefaultCollider)) {
            MasterAudio.FireCustomEvent("OnWoodenBoxExplode");
            BroadcastMessage("OnBoxCrashed", this, SendMessageOptions.DontRequireReceiver);
            EventTracker.Instance.SetEvent("BoxCrashed", 1f);

			// The smoke effect plays only for boxes tagged as wooden.
			if (gameObject.CompareTag(Tags.Obstacle_Box_Wood))
			{
				GameManager.Instance.GetPlayer().SendMessage("PlayBoxSmokeFX");
			}

            for (int i = 0; i < _colliders.Length; i++)
                _colliders[i].enabled = false;

            _spriteRenderer.color = new Color(1f, 1f, 1f, 0f);

			for(int i = 0; i < _childrenRenderers.Length; i ++)
            _childrenRenderers[i].color = new Color(1f, 1f, 1f, 0f);
        }
    }

    void FixedUpdate() {

		// Outside the Play state, the last collision settings stay as they were.
		if (GameManager.Instance.GameState != GameState.Play)
			return;
	
        // Bottom edge of the player's circle in world space: position y plus centre offset minus
        // the radius. With y 2, centre 0.1 and radius 0.5, the bottom is 1.6.
        float playerYDefaultCollider = _playerDefaultCollider.transform.position.y + _playerDefaultCollider.center.y - _playerDefaultCollider.radius; ;
        // Bottom edge of the platform box: with transform y 1, centre 0 and height 0.4, it is 0.8.
        float platformY = transform.position.y + _platform.center.y - _platform.size.y / 2f;

        // Platform collider should not interfere player 
        bool ignorePlatformCollider =
            _playerController.isRolling ||
            _playerController.rigidbody2D.velocity.y > 0 && !_playerController.isOnPlatform ? true : playerYDefaultCollider < platformY;
        // The platform is ignored when the player is rolling, or moving up while not on a
        // platform. Otherwise it is ignored when the player's bottom is below the platform's
        // bottom. The trigger is active exactly when the platform is ignored, so only contact from
        // below or while rolling reaches OnTriggerEnter2D.
        bool ignorePlayerTriggerCollider = !ignorePlatformCollider;

        Physics2D.IgnoreCollision(_playerDefaultCollider, _platform, ignorePlatformCollider);
        Physics2D.IgnoreCollision(_playerDefaultCollider, _trigger, ignorePlayerTriggerCollider);
    }
}
