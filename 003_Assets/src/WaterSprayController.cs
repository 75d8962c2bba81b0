/*
 * Keeps a water-spray effect in step with the player. On water it sits at its authored local
 * offset. After a jump or after leaving the water it stays at its last world position. The
 * animator's IsOnWater flag follows the same state. Each frame it copies the player sprite's
 * sorting layer and draws one order above it.
 */
using UnityEngine;

public class WaterSprayController : MonoBehaviour
{
	private bool _isOnWater;
	private bool _jumped;

	private Animator _animator;

	private PlayerController _playerController;

	private GameObject _playerSprite;

	private Vector3 _lastPosition;
	private Vector3 _startLocalPosition;

	void Awake()
	{
		_animator = GetComponent<Animator>();
		
		_playerSprite = GameObject.FindGameObjectWithTag(Tags.Player_Sprite);
		
		_startLocalPosition = transform.localPosition;

		_playerController = transform.parent.GetComponent<PlayerController>();
	}

	void Update()
	{
		// Out of the water the spray stays where the player left it instead of following the player.
		if(!_isOnWater)
		{
			transform.position = _lastPosition;
		}
		else
		{
			transform.localPosition = _startLocalPosition;
		}

		if(renderer.sortingLayerName != _playerSprite.renderer.sortingLayerName)
		{
			renderer.sortingLayerName = _playerSprite.renderer.sortingLayerName;
		}

		if(renderer.sortingOrder != _playerSprite.renderer.sortingOrder + 1)
		{
			renderer.sortingOrder = _playerSprite.renderer.sortingOrder + 1;
		}

		// Leaving the water is detected by polling the player controller's flag every frame.
		if(!_playerController.isOnWater && _isOnWater)
		{
			OnPlayerLeftWater();
		}
	}

	void OnPlayerJump()
	{
		_lastPosition = transform.position;

		_isOnWater = false;
		_jumped = true;

		_animator.SetBool("IsOnWater", _isOnWater);

		// For 0.1 s after a jump, water-stay messages are ignored so the spray does not switch
		// back on while the player is still at the surface.
		Invoke("ResetJumpControl", 0.1f);
	}

	void ResetJumpControl()
	{
		_jumped = false;
	}

	void OnPlayerStayedOnWater()
	{
		// Only a change of state updates the animator, so repeated stay messages cost nothing.
		if(!_isOnWater && !_jumped)
		{
			_isOnWater = true;
			_animator.SetBool("IsOnWater", _isOnWater);
		}
	}

	void OnPlayerLeftWater()
	{
		if(_isOnWater)
		{
			_lastPosition = transform.position;
			_isOnWater = false;
			_animator.SetBool("IsOnWater", _isOnWater);
		}
	}
}
