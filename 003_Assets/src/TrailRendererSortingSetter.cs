/*
 * Keeps a TrailRenderer's sorting layer and order in step every frame, either copying the anchor's
 * renderer plus an offset or applying fixed inspector values.
 */
using UnityEngine;

public class TrailRendererSortingSetter : MonoBehaviour {

	public string sortingLayerName;
	public int sortingOrder;
	public GameObject sortingAnchor;
	public int relativeSortingOrder;
	private TrailRenderer _trailRenderer;
	// Use this for initialization
	
	void Awake() {
		_trailRenderer = GetComponent<TrailRenderer>();
	}
	void Update () 
	{
		if(sortingAnchor) {
			if(_trailRenderer.sortingLayerName != sortingAnchor.renderer.sortingLayerName) { _trailRenderer.sortingLayerName = sortingAnchor.renderer.sortingLayerName ;}
			// For example, anchor order 5 with relativeSortingOrder -1 gives the trail order 4.
			if(_trailRenderer.sortingOrder != sortingAnchor.renderer.sortingOrder + relativeSortingOrder) { _trailRenderer.sortingOrder = sortingAnchor.renderer.sortingOrder + relativeSortingOrder ;}
		} else {
			// An empty layer name leaves the trail's current layer untouched.
			if(sortingLayerName != string.Empty && _trailRenderer.sortingLayerName != sortingLayerName) { _trailRenderer.sortingLayerName = sortingLayerName ;}
			if(_trailRenderer.sortingOrder != sortingOrder) { _trailRenderer.sortingOrder = sortingOrder ;}

		}	
	}
}
