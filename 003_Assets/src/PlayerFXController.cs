using UnityEngine;

/// <summary>
/// Plays the box-smoke particles for a fixed window after PlayBoxSmokeFX arms it, then stops them
/// and resets the timer.
/// </summary>
public class PlayerFXController : MonoBehaviour
{
	private ParticleSystem _boxSmokeParticleSystem;

	private float _boxSmokeFXPlayTime;
	private float _boxSmokeFXTimeControl;

	void Awake()
	{
		_boxSmokeParticleSystem = GameObject.FindGameObjectWithTag(Tags.Player_FX_Box_Smoke_Shuriken).GetComponent<ParticleSystem>();
	}

	void Update()
	{
		ManageBoxSmokeFX();
	}

	void OnEnable()
	{
		// Stopped on enable so a pooled or re-enabled player never shows leftover smoke; the timer
		// and the window are zeroed so no old window carries over.
		_boxSmokeParticleSystem.Stop();
		_boxSmokeParticleSystem.renderer.sortingLayerName = "FX_particles";

		_boxSmokeFXTimeControl = 0;
		_boxSmokeFXPlayTime = 0;
	}

	void ManageBoxSmokeFX()
	{
		if(_boxSmokeFXTimeControl < _boxSmokeFXPlayTime)
		{
			if(!_boxSmokeParticleSystem.isPlaying)
			{
				_boxSmokeParticleSystem.Play();
			}

			_boxSmokeFXTimeControl += Time.deltaTime;
		}
		else
		{
			// Resetting both values only when the timer ran means a finished window is cleared
			// once, and the next PlayBoxSmokeFX starts a fresh one-second run.
			if(_boxSmokeFXTimeControl != 0)
			{
				_boxSmokeFXPlayTime = 0;
				_boxSmokeFXTimeControl = 0;
			}

			if(_boxSmokeParticleSystem.isPlaying)
			{
				_boxSmokeParticleSystem.Stop();
			}
		}
	}

	/// <summary>
	/// Reached by SendMessage from WoodenBoxController; it only arms the window, and Update does
	/// the playing.
	/// </summary>
	void PlayBoxSmokeFX()
	{
		_boxSmokeFXPlayTime = 1;
	}
}
