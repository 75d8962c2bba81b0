using UnityEngine;

public class JumpOverRampTracker : ObjectTracker {

	private bool isOverRamp = false;
	private bool badTouchedOnRamp = false;
	private GameObject lastRamp;
	
	public JumpOverRampTracker(Transform player) : base (player) {
	}

	/// <summary>
	/// Any frame where the ray under the player hits nothing, or something other than the ramp being
	/// passed or a new ramp, ends the ramp pass.
	/// </summary>
	public override void HitPlayerDown (RaycastHit2D hit2D)
	{
		
		if (hit2D.collider == null	) {
			FinishOverRamp ();
		} else {
			// The ramp just passed can't start a second pass until a different ramp is hit.
			if (hit2D.collider.gameObject.CompareTag (Tags.Obstacle_Ramp) && (isOverRamp || hit2D.collider.gameObject != lastRamp)) {
				StartOverRamp (hit2D);
			} else {
				FinishOverRamp();
			}
		}

	}

	private void StartOverRamp (RaycastHit2D hit2D)
	{
		if (!isOverRamp) {
			GameUtil.Log ("Start OverIsland: - ");
			isOverRamp = true;
			badTouchedOnRamp = false;
			lastRamp = hit2D.collider.gameObject;
		} else if ((player.position.y - hit2D.point.y) > 0.8f) {
			badTouchedOnRamp = true;
		}
	}

	private void FinishOverRamp ()
	{
		if (isOverRamp) {
			if (!badTouchedOnRamp) {
				GameUtil.Log ("JumpOverRamp!");
				// Activated first, then the counters are set.
				EventTracker.Instance.ActivateEvent ("JumpOverRamp");
				EventTracker.Instance.SetEvent ("JumpOverRamp", 1f);
				EventTracker.Instance.SetEvent ("RampExit", 1f);
			} else {
				GameUtil.Log ("Not JumpOverRamp!");
			}

			isOverRamp = false;
			badTouchedOnRamp = false;
		}
	}

	public override void OnBadTouchdown ()
	{
		badTouchedOnRamp = true;
	}
}
