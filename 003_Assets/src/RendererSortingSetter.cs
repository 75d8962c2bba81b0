/*
 * Keeps the renderer's sorting layer and order in line with an anchor object's renderer plus an
 * offset, or with fixed inspector values when there is no anchor. It applies them in Awake and
 * then every half second, writing only values that differ.
 */
using UnityEngine;

[RequireComponent (typeof (Renderer))]
public class RendererSortingSetter : MonoBehaviour {

	public string sortingLayerName;
	public int sortingOrder;

	public GameObject sortingAnchor;
	public int relativeSortingOrder;
	
	void Awake () {
		CheckSortingOrder();

		// A random first delay of up to 0.5 s spreads the repeated checks of many instances across
		// frames.
		float invokeTime = Random.Range( 0.0f, 0.5f);
		InvokeRepeating("CheckSortingOrder", invokeTime, 0.5f);
	}

	void CheckSortingOrder()
	{
		if (sortingAnchor) {
			if (renderer.sortingLayerName != sortingAnchor.renderer.sortingLayerName) {
				renderer.sortingLayerName = sortingAnchor.renderer.sortingLayerName;
			}
			if (renderer.sortingOrder != sortingAnchor.renderer.sortingOrder + relativeSortingOrder) {
				renderer.sortingOrder = sortingAnchor.renderer.sortingOrder + relativeSortingOrder;
			}

		} else {
			// An empty layer name leaves the current layer as it is.
			if (sortingLayerName != string.Empty && renderer.sortingLayerName != sortingLayerName) {
				renderer.sortingLayerName = sortingLayerName;
			}
			if (renderer.sortingOrder != sortingOrder) {
				renderer.sortingOrder = sortingOrder;
			}
		}
	}
}
