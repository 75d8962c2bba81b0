/*
 * Handles a coin that the player collects by touching it, and that is pulled toward the player
 * while the magnet power-up is active. Each frame the coin grows its pickup radius to the magnet
 * radius for the current upgrade level. The base class's circle test then finds the player from
 * further away. On that first distant overlap the coin resets to its default radius and slerps
 * itself toward the player until contact collects it. Collection adds one coin, or two under the
 * double-coins power-up, and sends coin-collected messages. The pool hooks reset the magnet and
 * collected state for reuse.
 */
using UnityEngine;

public class BasicCoinController : CollectibleBaseController
{
	private float _magnetTime;
	private bool _magneted;
	
	private float _defaultRadius;
	private Transform _playerTransform;

	protected override void Awake()
	{
	    base.Awake();

	    renderer.sortingLayerName = Layers.Default;
		renderer.sortingOrder = 0;
		// Default radius is half the sprite's width. Later code compares radius to this exact
		// value to tell whether the enlarged magnet radius is in use.
		_defaultRadius = renderer.bounds.extents.x;
		radius = _defaultRadius;
		
		if (!LevelEditorGlobals.IsInEditMode)
		{
			// The player is the only registered target, and only outside edit mode. With no
			// targets the base Update returns at once, so an editor coin never collects.
			targets.Add(GameManager.Instance.GetPlayer().GetComponent<CollectibleTargetController>());
		}
	}

	private void Start ()
	{
		_playerTransform = GameManager.Instance.GetPlayer().transform;
	}

	private void OnUnpoolObject()
	{
		Play("Spin");
		
		if (renderer.sortingLayerName != Layers.Default)
		{
			renderer.sortingLayerName = Layers.Default;
		}
		if (renderer.sortingOrder != 0)
		{
			renderer.sortingOrder = 0;
		}
		
		_magnetTime = 0;
		_magneted = false;
		collected = false;

		_playerTransform = GameManager.Instance.GetPlayer().transform;
	}
	
	private void OnPoolObject()
	{
		Stop();
		spriteRenderer.sprite = null;
	}

	protected override void Update ()
	{
		var activePowerUp = PowerUpsManager.Instance.GetCurrentActivePowerUp();
		
        //if magnet power up, radius is big
		if (radius == _defaultRadius && activePowerUp != null && activePowerUp.CompareTag(Tags.PowerUps_Magnet))
		{
		    var data = PowerUpsManager.Instance.data;
		    var upgradeLevel = data.magnetUpgradeLevel;
			radius = data.magnetRadiusForLevel[upgradeLevel];
		}
        //return it to default
        else if (radius != _defaultRadius)
        {
            // Restore the default radius once the coin is already being pulled, or when no magnet
            // power-up is active.
            if (_magneted || (activePowerUp == null || activePowerUp != null && !activePowerUp.CompareTag(Tags.PowerUps_Magnet)))
            {
                radius = _defaultRadius;
            }
        }

		if (!collected)
		{
			if (!IsPlaying("Spin"))
			{
				Play("Spin");
			}
		}
		
        base.Update();
		
		if (_magneted && !collected && Time.timeScale != 0) 
		{
			// _magnetTime grows by deltaTime, so the slerp fraction reaches 1 after about one
			// second of unpaused play. The coin then sits on the player, and the base test at
			// default radius collects it.
			transform.position = Vector3.Slerp(transform.position, _playerTransform.position, _magnetTime);
			
			_magnetTime += Time.deltaTime;
		}
	}

	protected override void OnCollected (CollectibleTargetController other)
	{
		if (other.CompareTag(Tags.Player_Controller))
		{
			// At the default radius an overlap means real contact. At the enlarged radius it only
			// starts the pull.
			if (radius == _defaultRadius)
			{
				collected = true;
				Play("Collected", false);
				renderer.sortingLayerName = "FX_particles";

				var activePowerUp = PowerUpsManager.Instance.GetCurrentActivePowerUp();
				if (activePowerUp && activePowerUp.CompareTag(Tags.PowerUps_DoubleCoins))
				{
					ScoreManager.Instance.totalCoinsCollected += 2;
				}
				else
				{
					ScoreManager.Instance.totalCoinsCollected++;
				}
				
				BroadcastMessage("OnCoinCollected", this, SendMessageOptions.DontRequireReceiver);
				SendMessageUpwards("OnCoinCollected", this, SendMessageOptions.DontRequireReceiver);

                MasterAudio.FireCustomEvent("OnCoinCollected");
			}
			else if (!_magneted)
			{
				_magneted = true;
				_magnetTime = 0.0f;
				
				radius = _defaultRadius;
				
				collected = false;
			}
		}
	}
}
