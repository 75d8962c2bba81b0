/*
 * Unity component that owns the trackers and feeds them. Start registers it with EventTracker and
 * schedules UpdateTrackers every 0.1 s after a 1 s delay. Each tick casts rays 10 units down and
 * up against the Platforms_Default layer and passes both results to every tracker. Observer events
 * and collision callbacks are relayed to the trackers, and stumbling or island collisions set
 * StumblingMovement to 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectTrackerManager : MonoBehaviour, IEventObserver
{
	private List<ObjectTracker> _trackers = new List<ObjectTracker>();
	
	Transform player;
	
	GameObject _lastTreeObject;
	PlayerController playerController;

	void Start()
	{
		TrySetup();
		EventTracker.Instance.AddObserver(this);
		// Invoked by method name, so renaming UpdateTrackers stops the ticks without any compile
		// error.
		InvokeRepeating("UpdateTrackers", 1, 0.1f);
	}

	public void Restart()
	{
		for (int i = 0; i < _trackers.Count; i++) {
			_trackers[i].Restart();
		}
	}

	bool TrySetup()
	{
		if (GameManager.Instance.GameState != GameState.Play)
			return false;

		playerController = GameManager.Instance.GetPlayer().GetComponent<PlayerController>();
		player = playerController != null ? playerController.transform : null;

		// Trackers are created once, on the first call that finds a player. Later calls only
		// refresh this component's player field, while each tracker keeps the transform it was
		// given here.
		if (player != null && _trackers.Count == 0)
		{
			_trackers.Add(new JumpOverIslandTracker(player));
			_trackers.Add(new JumpOverRampTracker(player));
			_trackers.Add(new SpinAfterJumpOverRampTracker(player));
			_trackers.Add(new RideOnPlatformTracker(player));
			_trackers.Add(new RideUnderPlatformTracker(player));
		}
			

		return player != null;
	}

	void UpdateTrackers()
	{
		if (!TrySetup())
			return;

		RaycastHit2D playerCastHitDown = SelveFenUtils.CastRayAgainstLayer(SelveFenUtils.LayerMaskFromLayerName(Layers.Platforms_Default), true, player.position, player.position + 10 * new Vector3(0, -1, 0));
		RaycastHit2D playerCastHitUp = SelveFenUtils.CastRayAgainstLayer(SelveFenUtils.LayerMaskFromLayerName(Layers.Platforms_Default), true, player.position, player.position + 10 * new Vector3(0, 1, 0));


		for (int i = 0; i < _trackers.Count; i++)
		{
			_trackers[i].HitPlayerDown(playerCastHitDown);
			_trackers[i].HitPlayerUp(playerCastHitUp);
		}

	}

	void OnPlayerCollidedWithIsland()
	{
		for (int i = 0; i < _trackers.Count; i++)
		{
			_trackers[i].OnPlayerCollidedWithIsland();
		}
		EventTracker.Instance.SetEvent(Constants.Events.StumblingMovement, 0);
	}

	void OnPlayerStumbling()
	{
		OnBadTouchdown();
	}

	void OnPlayerCollidedWithTree(GameObject treeObject)
	{
		// A tree counts only when it differs from the last one hit, so trees A, A, B give two
		// HitTree events.
		if (treeObject != _lastTreeObject)
		{
			EventTracker.Instance.SetEvent("HitTree", 1);
			_lastTreeObject = treeObject;
		}
		
	}

	void OnBadTouchdown()
	{
		for (int i = 0; i < _trackers.Count; i++)
		{
			_trackers[i].OnBadTouchdown();
		}
		EventTracker.Instance.SetEvent(Constants.Events.StumblingMovement, 0);
	}

    public void ReceiveEvent(string eventName, float eventValue)
	{
		for (int i = 0; i < _trackers.Count; i++)
		{
			_trackers[i].ReceiveEvent(eventName, eventValue);
		}
	}
}
