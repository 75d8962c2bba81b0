/*
 * Fades a trail and a dive particle effect on the player in and out. ShowTrail tweens the trail
 * time up from zero and holds it for at least one second. After that, the trail fades once the
 * player's speed drops to 4 or less. A dive start tweens particle emission up and cuts it one
 * second later. Water contact blocks particles until the next dive starts.
 */
using UnityEngine;

public class WoodyOnDiveTrailController : MonoBehaviour
{
	private TrailRenderer _trailRenderer;

	private ParticleSystem _particleSystem;

	private PlayerController _playerController;

	private float _trailTime;
	private float _particlesEmissionRate;
	private float _trailTimeControl;

	private bool _trailOn;
	private bool _particlesOn;
	private bool _blockParticles;

	private float _trailMinPlayTime = 1;

	void Awake()
	{		
		_trailRenderer = GetComponent<TrailRenderer>();

		// The authored trail time and emission rate are saved as tween targets. Both start at
		// zero, so nothing shows until triggered.
		_trailTime = _trailRenderer.time;
		_trailRenderer.time = 0;

		_particleSystem = GetComponent<ParticleSystem>();

		_particlesEmissionRate = _particleSystem.emissionRate;
		_particleSystem.emissionRate = 0;

		_particleSystem.renderer.sortingLayerName = "FX_particles";

		_playerController = transform.parent.GetComponentInChildren<PlayerController>();
	}

	void Update()
	{
		if(_trailOn)
		{
			// Elapsed time is counted only up to the minimum. ShowTrail resets it, so repeated
			// ramp contact keeps the trail from fading.
			if(_trailTimeControl > _trailMinPlayTime)
			{
				if(Mathf.Abs(_playerController.rigidbody2D.velocity.magnitude) <= 4)
				{
					HideTrail();
				}
			}
			else
			{
				_trailTimeControl += Time.deltaTime;
			}
		}
	}

	void OnPlayerDiveStart()
	{
		_blockParticles = false;

		if(_particlesOn)
		{
			return;
		}

		_particlesOn = true;

		LeanTween.value(gameObject, AnimateParticlesEmissionRate, 0f, _particlesEmissionRate, 0.25f);

		CancelInvoke("OnPlayerDiveEnd");
		// Restarting the invoke leaves a single pending end, one second after this dive start.
		Invoke("OnPlayerDiveEnd", 1f);
	}

	void OnPlayerDiveEnd()
	{
		if(!_particlesOn)
		{
			return;
		}

		_particlesOn = false;
		
		_particleSystem.emissionRate = 0;
	}

	void OnPlayerStayedOnWater()
	{
		// Zeroes emission at once. The block also stops a running fade-in tween from turning it
		// back on.
		_blockParticles = true;

		_particleSystem.emissionRate = 0;
	}

	void ShowTrail()
	{
		if(_trailOn)
		{
			_trailTimeControl = 0;
			return;
		}

		_trailTimeControl = 0;
		
		_trailOn = true;
		
		LeanTween.value(gameObject, AnimateTrailRendererTime, 0, _trailTime, 0.25f);
	}

	void HideTrail()
	{
		if(!_trailOn)
		{
			return;
		}

		// The flag is cleared right after the fade-out starts, so a ShowTrail during the fade
		// starts a new fade-in.
		LeanTween.value(gameObject, AnimateTrailRendererTime, _trailTime, 0, 0.25f);
		
		_trailOn = false;
	}

	void AnimateTrailRendererTime(float value)
	{
		_trailRenderer.time = value;
	}

	void AnimateParticlesEmissionRate(float value)
	{
		// Tween steps are dropped once particles are blocked or ended, so a late tween step cannot
		// restart emission.
		if(_blockParticles || !_particlesOn)
		{
			return;
		}

		_particleSystem.emissionRate = value;
	}
}
