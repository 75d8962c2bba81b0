using UnityEngine;

public class FollowObject : MonoBehaviour {

	//--------------------------
	//	public attributes
	//--------------------------
	public Transform target;
	public bool followVerticalAxis = false;
	
	//--------------------------
	//	private attributes
	//--------------------------
	Vector3 _offset = Vector2.zero;
	
	//--------------------------
	//	private methods
	//--------------------------
	void Start(){
		// Offset is fixed here once; with no target at Start it stays zero.
		if (target) {
			_offset = transform.position - target.position;
		}//if
	}//method
	
	// Update is called once per frame
	void Update () {
		if (!target) {
			return;
		}//if
		
		Vector3 newPos;
		if (followVerticalAxis) {
			newPos = target.position+_offset;
		}else {
			// Only x follows, e.g. offset (-3,2,-10) and target x 5 give x 2; y and z are kept.
			newPos = transform.position;
			newPos.x = target.position.x+_offset.x;
		}//if/else
		transform.position = newPos;
	}//method
}
