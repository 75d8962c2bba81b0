/*
 * Runs a collectible power-up's lifecycle. While idle it acts as a collectible and spins its
 * background sprite. Once the player collects it, it hides, detaches, follows the player and
 * counts up toward its duration. On timeout or disable it deactivates and schedules its return to
 * the pool two seconds later. Subclasses set duration after the base activation call, and OnEnable
 * resets all of this state for reuse.
 */
using UnityEngine;

[RequireComponent(typeof(FollowObject))]
public class PowerUpBaseController : CollectibleBaseController
{
	protected bool isActive;
	
	protected float duration;
	protected float durationControl;
	
	protected FollowObject followScript;

	protected GameObject bgSprite;

	protected virtual void Awake()
	{
		followScript = GetComponent<FollowObject>();

		if(!LevelEditorGlobals.IsInEditMode)
		{
			targets.Add(GameManager.Instance.GetPlayer().GetComponent<CollectibleTargetController>());
		}

		foreach(Transform t in transform)
		{
			if(t.CompareTag(Tags.PowerUps_BG))
			{
				bgSprite = t.gameObject;
				break;
			}
		}
	}

	protected override void Update()
	{
		if(isActive)
		{
			// When durationControl reaches duration, OnDurationTimeUp runs. That leads to
			// OnDeactivatePowerUp, which clears isActive, so the timeout fires once per
			// activation.
			if(durationControl < duration)
			{
				durationControl += Time.deltaTime;
			}
			else
			{
				OnDurationTimeUp();
			}
		}
		else
		{
			base.Update();
			// The rotation is scaled by timeScale, not deltaTime. It turns one degree per frame at
			// normal speed and stops while time is paused.
			bgSprite.transform.eulerAngles += new Vector3(0, 0, 1) * Time.timeScale;
		}
	}

	protected virtual void OnDurationTimeUp()
	{
		PowerUpsManager.Instance.OnPowerUpTimedUp(gameObject);
		OnDeactivatePowerUp();
	}

	protected virtual void OnEnable()
	{
		// Cancels any pool return still pending from a previous use, so it cannot pool this object
		// after it is reused.
		CancelInvoke("OnPoolPowerUp");
		durationControl = 0;
		collected = false;
		isActive = false;
		followScript.target = null;
		bgSprite.transform.eulerAngles = Vector3.zero;

		renderer.enabled = true;
		bgSprite.renderer.enabled = true;
	}

	protected virtual void OnDisable()
	{
		OnDeactivatePowerUp();
	}

	protected virtual void OnActivatePowerUp()
	{
		renderer.enabled = false;
		bgSprite.renderer.enabled = false;
		// Detaching from the parent leaves the follow script as the only thing moving it.
		transform.parent = null;

		isActive = true;

		PowerUpsManager.Instance.OnPlayerCollectPowerUp(gameObject);

		followScript.target = GameManager.Instance.GetPlayer().transform;
	}

	protected virtual void OnDeactivatePowerUp()
	{
		isActive = false;

		Invoke("OnPoolPowerUp", 2f);
	}

	protected virtual void OnPoolPowerUp()
	{
		followScript.target = null;
		
		// A disabled power-up is already in its pool (the pool disables what it takes back).
		if(gameObject.activeSelf)
			GameElementsPoolManager.Instance.PoolObject(gameObject, true);
	}

	protected override void OnCollected(CollectibleTargetController other)
	{
		// The isActive check blocks a second activation while the power-up runs. Only a target
		// tagged as the player controller can collect it.
		if(!isActive && other.CompareTag(Tags.Player_Controller))
		{
			base.OnCollected(other);
			OnActivatePowerUp();
		}
	}
}
