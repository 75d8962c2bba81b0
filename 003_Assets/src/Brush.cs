/*
 * Groups a list of element descriptions with a texture used as its thumbnail.
 */
using System.Collections.Generic;
using UnityEngine;

public struct Brush
{
	public List<GameElementData> elementDataList;
	public Texture2D thumb;
}
