/*
 * Pulls the coin toward the player after the player's default collider leaves its trigger,
 * shrinking it on the way. Near the player it plays the ShineFX animation. When ShineFX becomes
 * the current animator state, it counts one coin and ends the pull.
 */
using UnityEngine;

public class MagneticCoinController : MonoBehaviour
{	
	private Animator _animator;
	private GameObject _player;

	private bool _magneticOn;
	private float _magnetTime;
	private float _acceleration = .5f;
	
	private void Awake ()
	{
		_animator = GetComponent<Animator>();
		
		renderer.sortingLayerName = Layers.Default;
		renderer.sortingOrder = 0;
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		if (other.CompareTag(Tags.Player_DefaultCollider) && !_magneticOn)
		{
			_animator.SetTrigger("Spin");
			_player = other.gameObject;
			_magneticOn = true;
		}
	}

	private void Update()
	{
		if (_magneticOn && _player)
		{
			transform.position = Vector3.Slerp(transform.position, _player.transform.position, _magnetTime);
			
			// Scale uses three times the pull fraction. At acceleration 0.5 the coin reaches zero
			// size once _magnetTime hits 1/3, after about 0.67 seconds.
			transform.localScale = Vector3.Slerp(Vector3.one, Vector3.zero, (_magnetTime * 3f));		
			
			_magnetTime += Time.deltaTime * _acceleration;

			if (SelveFenUtils.CompareVector3(transform.position, _player.transform.position, 0.1f))
			{
				if (_animator.GetCurrentAnimatorStateInfo(0).nameHash != Animator.StringToHash("Base.ShineFX"))
				{
					_animator.SetTrigger("ShineFX");
					renderer.sortingLayerName = "FX_particles";
					// Returning skips the state check below for the frame the trigger is set.
					return;
				}
			}
			if (_animator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base.ShineFX"))
			{
				transform.localScale = Vector3.one;
				// Turning the pull off means the coin is counted only once.
				_magneticOn = false;
				
				ScoreManager.Instance.totalCoinsCollected++;
			}
		}
	}
}
