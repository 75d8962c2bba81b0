/*
 * Runs a circle-overlap pickup test every frame until the object is collected. Each registered
 * target's offset center is compared with this object's, and OnCollected runs on a hit. Subclasses
 * override OnCollected and may leave collected false so testing goes on.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollectibleBaseController : SpriteAnimator
{
	public float radius;
	public Vector2 center;
	
	protected bool collected;

	protected List<CollectibleTargetController> targets = new List<CollectibleTargetController>();
	
	protected virtual void Update()
	{
		if (collected || targets.Count == 0) return;
		
		for (int i = 0; i < targets.Count; i++)
		{
			var otherPosition = (Vector2)targets[i].transform.position;
			var myPosition = (Vector2)transform.position;
				
			// Squared lengths avoid a square root. For example, radii 0.5 and 0.3 give a sum of
			// 0.8, so a hit needs a squared distance of at most 0.64.
			var distant = (otherPosition + targets[i].center) - (myPosition + center);
			float radiusSum = radius + targets[i].radius;
			float squareRadiusSum = radiusSum * radiusSum;
				
			if (!collected && distant.sqrMagnitude <= squareRadiusSum)
			{
				// Once one target collects, later targets in the same loop are skipped.
				OnCollected(targets[i]);
			}
		}
	}

	protected virtual void OnCollected (CollectibleTargetController other)
	{
		collected = true;
	}
}
