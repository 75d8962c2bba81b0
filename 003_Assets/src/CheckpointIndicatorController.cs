/*
 * Drives a screen-edge clock and arrow pointing to the nearest upcoming checkpoint. Checkpoint
 * transforms arrive and leave through CheckpointOnUnpool and CheckpointOnPool. They are kept in a
 * SortedList keyed by world x, and its first entry becomes the target. During play the indicator
 * fades in once the target's viewport x is 2 or less. It slides down the right edge as the target
 * nears and fades out when that x reaches 1, meaning the target is on screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CheckpointIndicatorController : MonoBehaviour 
{	
	public Transform 		arrowAnchor;
	public Image			clockSprite;
	public Image			arrowSprite;

	private Camera			_guiCamera;
	private Camera 			_gameplayCamera;
	private bool			_isVisible;
	private SortedList		_checkpointsList;
	private Transform 		_target;
	
	private void Awake () 
	{	
		_checkpointsList = new SortedList();
		_guiCamera = GUIManager.Instance.camera;
		_gameplayCamera = Camera.main;
	}
	
	private void Start () 
	{
		Hide();		
		_isVisible = false;
	}

	private void Update () 
	{
		if(_checkpointsList.Count < 1)
		{
			return;
		}

		if(_target == null || GameManager.Instance.GameState != GameState.Play)
		{
			return;
		}

		Vector3 targetPosition = _gameplayCamera.WorldToViewportPoint(_target.position);
		
		if(targetPosition.x <= 2.0f && !_isVisible)
		{
			Show();
			
			Vector3 upperScreenPoint = _guiCamera.ViewportToScreenPoint(new Vector3(0.95f, 0.80f, 0.0f));
			upperScreenPoint.z = 0.0f;
			transform.position = upperScreenPoint;
		}
		else if(targetPosition.x <= 1.0f && _isVisible)
		{
			Hide();
			_target = null;
			
			return;
		}

		// Maps viewport x to height: an x of 1.875 or more gives 0.8, 1.5 gives 0.5, and 1.0 or
		// less gives 0.1.
		float anchorY = Mathf.Clamp(0.8f * targetPosition.x - 0.7f, 0.1f, 0.8f);

		Vector3 screenPoint = _guiCamera.ViewportToScreenPoint(new Vector3(0.95f, anchorY , 0.0f));
		screenPoint.z = 0.0f;
		transform.position = screenPoint;

		Vector3 targetScreenPoint = _guiCamera.ViewportToScreenPoint(new Vector3(targetPosition.x, 0.1f, 0.0f));
		targetScreenPoint.z = 0.0f;

		arrowAnchor.LookAt(targetScreenPoint);
	}

	private void OnStartGame()
	{
		Hide();	
		
		if(_checkpointsList != null)
		{
			_checkpointsList.Clear();
		}
	}

	private void SetTargetTransform (Transform target)
	{
	}
	
	private void UnregisterTargetTransform (Transform target)
	{
	}

	private void CheckpointOnUnpool(Transform checkpointTransform)
	{
		// SortedList rejects duplicate keys, so two checkpoints at the same x make Add throw;
		// index 0 always holds the smallest x.
		_checkpointsList.Add(checkpointTransform.position.x, checkpointTransform);

		_target = _checkpointsList.GetByIndex(0) as Transform;
	}

	private void CheckpointOnPool(Transform checkpointTransform)
	{
		if(_checkpointsList.Count <= 0)
		{
			return;
		}

		_checkpointsList.RemoveAt(_checkpointsList.IndexOfValue(checkpointTransform));

		if(_checkpointsList.Count <= 0)
		{
			return;
		}

		_target = _checkpointsList.GetByIndex(0) as Transform;
	}
	
	private void Show()
	{
		_isVisible = true;
		
		// The last argument fades alpha as well, which Hide relies on to reach full transparency.
		clockSprite.CrossFadeColor(Color.white, 0.3f, false, true);
		arrowSprite.CrossFadeColor(Color.white, 0.3f, false, true);
	}
	
	private void Hide()
	{
		_isVisible = false;
		
		Color targetColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		
		clockSprite.CrossFadeColor(targetColor, 0.3f, false, true);
		arrowSprite.CrossFadeColor(targetColor, 0.3f, false, true);
	}
}
