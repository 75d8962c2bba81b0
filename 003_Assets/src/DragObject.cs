/// <summary>
/// The level editor's flag for a piece being dragged with the mouse; releasing the button clears it.
/// </summary>
public static class DragObject
{
	public static bool isDragging;
}
