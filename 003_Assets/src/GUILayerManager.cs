using UnityEngine;

/// <summary>
/// Routes the pointer to the SpriteButtons this object's camera sees: a press over a button sends it
/// OnPressed, releasing sends OnReleased, and moving off it while held sends OnLostFocus. Runs every
/// frame whatever the time scale, so message boxes work while the game is stopped.
/// </summary>
[RequireComponent(typeof(Camera))]
public class GUILayerManager : MonoBehaviour
{
	/// <summary>
	/// True while the pointer holds a sprite button down, so that gameplay ignores that touch.
	/// </summary>
	public static bool IsSpriteButtonPressed { get; private set; }

	private Camera _camera;
	private SpriteButton _pressedButton;

	private void Awake()
	{
		_camera = GetComponent<Camera>();
	}

	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			_pressedButton = ButtonUnderPointer();
			if (_pressedButton != null)
			{
				_pressedButton.SendMessage("OnPressed", SendMessageOptions.DontRequireReceiver);
			}
		}
		else if (_pressedButton != null)
		{
			if (Input.GetMouseButtonUp(0) || !Input.GetMouseButton(0))
			{
				_pressedButton.SendMessage("OnReleased", SendMessageOptions.DontRequireReceiver);
				_pressedButton = null;
			}
			else if (ButtonUnderPointer() != _pressedButton)
			{
				_pressedButton.SendMessage("OnLostFocus", SendMessageOptions.DontRequireReceiver);
				_pressedButton = null;
			}
		}

		IsSpriteButtonPressed = _pressedButton != null;
	}

	private SpriteButton ButtonUnderPointer()
	{
		Vector2 point = _camera.ScreenToWorldPoint(Input.mousePosition);
		// A zero direction finds the colliders containing the point, on the layers this camera
		// renders; the first one that is a button counts.
		RaycastHit2D[] hits = Physics2D.RaycastAll(point, Vector2.zero, float.PositiveInfinity, _camera.cullingMask);
		for (int i = 0; i < hits.Length; i++)
		{
			SpriteButton button = hits[i].collider.GetComponent<SpriteButton>();
			if (button != null)
			{
				return button;
			}
		}
		return null;
	}
}
