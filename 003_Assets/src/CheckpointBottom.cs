/*
 * Reshapes a checkpoint's ground mesh every frame and fades its tint. Vertices are moved to world
 * space, where 1 and 3 get fixed heights and 0 and 2 are dropped half a screen below the camera's
 * bottom edge; the array is then mapped back to local space and written to the mesh. Vertex 0's
 * screen position also decides visibility, which starts LeanTween fades between the inactive and
 * default colours.
 */
using UnityEngine;

public class CheckpointBottom : MonoBehaviour 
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
		// Reading .mesh and .material gives this object its own copies, so edits here don't reach
		// other checkpoints that share the asset.
		_mesh = GetComponent <MeshFilter>().mesh;
		_vertices = _mesh.vertices;

		_gamePlayCamera = Camera.main;

		this.renderer.sortingLayerName = "Obstacles_background_01";
		this.renderer.sortingOrder = 0;

		_material = this.renderer.material;
		_material.SetColor("_TintColor", inactiveColor);
	}

	private void Update () 
	{
		if (_gamePlayCamera == null)
		{
			_gamePlayCamera = Camera.main;

			return;
		}

		bool shouldBeVisible = false;

		for(int i = 0; i < _vertices.Length; i++)
		{
			// The array is converted in place and converted back further down, so between frames
			// it holds local coordinates.
			_vertices[i] = transform.TransformPoint (_vertices[i]);
		}

		// Compensate pivot issues
		Vector3 vertex1 = _vertices [1];
		vertex1.y = -0.32f;
		_vertices [1] = vertex1;
		
		Vector3 vertex3 = _vertices [3];
		vertex3.y = -0.06f;
		_vertices [3] = vertex3;

		Vector3 top = _vertices[0];
		top = _gamePlayCamera.WorldToViewportPoint(top);
		// Viewport y 0 is the bottom edge, so -0.5 sits half a view height lower; x and depth are
		// kept, so the vertex stays under the same screen column.
		top.y = -0.5f;
		if(top.x < 1f)
		{
			shouldBeVisible = true;
		}
		else if(top.x >= 1f)
		{
			shouldBeVisible = false;
		}
		top = _gamePlayCamera.ViewportToWorldPoint(top);
		_vertices[0] = top;
		
		Vector3 middle = _vertices[2];
		middle = _gamePlayCamera.WorldToViewportPoint(middle);
		middle.y = -0.5f;
		middle = _gamePlayCamera.ViewportToWorldPoint(middle);
		_vertices[2] = middle;
		
		for(int i = 0; i < _vertices.Length; i++)
		{
			_vertices[i] = transform.InverseTransformPoint(_vertices [i]);
		}
		
		_mesh.vertices = _vertices;

		// Fade-outs are skipped once triggered, because OnCheckpointTriggered has already faded
		// the tint out.
		if (!_isVisible && shouldBeVisible)
		{
			_isVisible = true;
			LeanTween.value(this.gameObject, AnimateTowardsDefaultColor, 0.0f, 1.0f, 0.3f);
		}
		else if (_isVisible && !shouldBeVisible && !_triggered)
		{
			_isVisible = false;
			LeanTween.value(this.gameObject, AnimateTowardsInactiveColor, 0.0f, 1.0f, 0.3f);
		}
	}

	private void OnCheckpointTriggered()
	{
		_triggered = true;

		LeanTween.value(this.gameObject, AnimateTowardsInactiveColor, 0.0f, 1.0f, 0.3f);
	}

	private void OnPoolObject()
	{
		_isVisible = false;
	}

	private void OnUnpoolObject()
	{
		_material.SetColor("_TintColor", inactiveColor);
		_triggered = false;
	}

	private void AnimateTowardsDefaultColor(float value)
	{
		Color currentColor = Color.Lerp(inactiveColor, defaultColor, value);
		_material.SetColor("_TintColor", currentColor);
	}

	private void AnimateTowardsInactiveColor(float value)
	{
		Color currentColor = Color.Lerp(defaultColor, inactiveColor, value);
		_material.SetColor("_TintColor", currentColor);
	}
}
