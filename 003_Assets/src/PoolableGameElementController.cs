/*
 * Caches every child 2D collider on Awake, disables them when the object goes into the pool and
 * re-enables them when it comes back out.
 */
using UnityEngine;

public class PoolableGameElementController : MonoBehaviour
{
	protected Collider2D[] colliders;

	protected virtual void Awake()
	{
		colliders = GetComponentsInChildren<Collider2D>();
	}

	protected virtual void OnPoolObject()
	{
		for(int i = 0; i < colliders.Length; i++)
		{
			if(colliders[i].enabled)
			{
				colliders[i].enabled = false;
			}
		}
	}

	protected virtual void OnUnpoolObject()
	{
		for(int i = 0; i < colliders.Length; i++)
		{
			if(!colliders[i].enabled)
			{
				colliders[i].enabled = true;
			}
		}
	}
}
