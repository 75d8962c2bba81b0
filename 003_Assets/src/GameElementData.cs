/*
 * Describes one element by its prefab path, transform values and layer.
 */
using UnityEngine;

public struct GameElementData
{
	public string prefabPath;
	public Vector3 position;
	public Vector3 eulerAngles;
	public Vector3 scale;

	public int layer;
}
