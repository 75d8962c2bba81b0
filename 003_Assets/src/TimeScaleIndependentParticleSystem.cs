/*
 * Steps the particle system and its children by the base deltaTime each frame, without restarting
 * it.
 */
using UnityEngine;

public class TimeScaleIndependentParticleSystem : TimeScaleIndependentUpdate
{
	protected override void Update ()
	{
		base.Update ();
		particleSystem.Simulate(deltaTime, true, false);
	}
	
}
