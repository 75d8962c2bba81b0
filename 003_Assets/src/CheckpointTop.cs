/*
 * Reshapes a mesh strip each frame. Vertices 1 and 3 are stretched to viewport height 1.5 at their
 * current horizontal screen position, and vertices 0 and 2 are pinned at fixed world heights.
 * Whether vertex 3 lies left of the screen's right edge decides visibility. A change in visibility
 * is broadcast as OnVisibilityChanged through the parent's hierarchy. This component receives that
 * broadcast as well, fading its tint between inactive and default colors. Once triggered, the
 * checkpoint no longer reports leaving view.
 */
using UnityEngine;

public class CheckpointTop : MonoBehaviour 
{
	public Color defaultColor;
	public Color activatedColor;
	public Color inactiveColor;
	
	private Mesh _mesh;
	private Vector3[] _vertices;
	private Camera _gamePlayCamera;
	private Material _material;
	
	private bool _isVisible;
	private bool _triggered;

	private void Awake ()
	{
		_mesh = GetComponent<MeshFilter>().mesh;
		// Working copy of the vertices. It is moved to world space, edited, moved back to local
		// space and written to the mesh every frame.
		_vertices = _mesh.vertices;
		_gamePlayCamera = Camera.main;
		
		renderer.sortingLayerName = "Obstacles_background_01";
		renderer.sortingOrder = 0;
		
		_material = renderer.material;
		_material.SetColor("_TintColor", inactiveColor);
	}
	
	private void Update ()
	{
		if (_gamePlayCamera == null)
		{
			_gamePlayCamera = Camera.main;
			return;
		}
		
		bool isInsideCamera = false;
		
		for (int i = 0; i < _vertices.Length; i++)
		{
			_vertices[i] = transform.TransformPoint(_vertices[i]);
		}
		
		Vector3 pointOne = _vertices[3];
		pointOne = _gamePlayCamera.WorldToViewportPoint(pointOne);
		// Viewport y 1.5 lies half a screen height above the top edge, so the strip always reaches
		// past the top of the view.
		pointOne.y = 1.5f;

		// Only x is tested. For example, viewport x 0.8 counts as inside and x 1.2 as outside.
		if (pointOne.x < 1.0f)
		{
			isInsideCamera = true;
		}
		else if (pointOne.x >= 1.0f)
		{
			isInsideCamera = false;
		}

		pointOne = _gamePlayCamera.ViewportToWorldPoint(pointOne);
		_vertices[3] = pointOne;
		
		Vector3 pointTwo = _vertices[1];
		pointTwo = _gamePlayCamera.WorldToViewportPoint(pointTwo);
		pointTwo.y = 1.5f;
		pointTwo = _gamePlayCamera.ViewportToWorldPoint(pointTwo);
		_vertices[1] = pointTwo;
		
		Vector3 pointA = _vertices[0];
		pointA.y = -0.06f;
		_vertices[0] = pointA;
		
		Vector3 pointB = _vertices[2];
		pointB.y = -0.32f;
		_vertices[2] = pointB;
		
		for (int i = 0; i < _vertices.Length; i++)
		{
			_vertices[i] = transform.InverseTransformPoint(_vertices[i]);
		}
		_mesh.vertices = _vertices;
		
		if (!_isVisible && isInsideCamera)
		{
			// _isVisible changes only when this broadcast comes back to this component. So a
			// message fires on a transition, not every frame.
			transform.parent.BroadcastMessage("OnVisibilityChanged", true);
		}
		else if (_isVisible && !isInsideCamera && !_triggered)
		{
			transform.parent.BroadcastMessage("OnVisibilityChanged", false);
		}
	}

	private void OnVisibilityChanged (bool visible)
	{
		_isVisible = visible;
		
		if (_isVisible)
		{
			LeanTween.value(gameObject, AnimateTowardsDefaultColor, 0, 1, 0.3f);
		}
		else
		{
			LeanTween.value(gameObject, AnimateTowardsInactiveColor, 0, 1, 0.3f);
		}
	}

	private void OnCheckpointTriggered ()
	{
		_triggered = true;
		LeanTween.value(gameObject, AnimateTowardsInactiveColor, 0, 1, 0.3f);
	}

	private void OnPoolObject ()
	{
		// Cleared on pooling, so a reused checkpoint sends the visible broadcast again when it
		// enters view.
		_isVisible = false;
	}

	private void OnUnpoolObject ()
	{
		_material.SetColor("_TintColor", inactiveColor);
		_triggered = false;
	}

	private void AnimateTowardsDefaultColor (float value)
	{
		Color tempColor = Color.Lerp(inactiveColor, defaultColor, value);
		_material.SetColor("_TintColor", tempColor);
	}

	private void AnimateTowardsInactiveColor(float value)
	{
		Color tempColor = Color.Lerp(defaultColor, inactiveColor, value);
		_material.SetColor("_TintColor", tempColor);
	}
}
