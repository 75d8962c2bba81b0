/*
 * Spins the object about Z at speed degrees per second, taking the base class's deltaTime when
 * unscaledTime is set.
 */
using UnityEngine;

public class SimpleRotation : TimeScaleIndependentUpdate 
{
	public float speed;
	public bool unscaledTime;

	protected override void Update() 
	{
		base.Update();
		
		float dt;
		if(this.unscaledTime) {
			dt = this.deltaTime;
		} else {
			dt = Time.deltaTime;
		}
		
		transform.eulerAngles += Vector3.forward * speed * dt;
	}
}
