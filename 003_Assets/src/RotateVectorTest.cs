/*
 * Places this object at its start position rotated about Z by the target's Z angle and offset by
 * the target's position, also in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RotateVectorTest : MonoBehaviour
{	
	public Transform target;
	private Vector3 _pos;
	
	void Start() {
		_pos = transform.position;
	}
	
	void Update() {
		if(!target){return;}
		Vector3 nextPos = Vector3.zero;
		float eulerZ = target.transform.eulerAngles.z;
		// The factor turns degrees into radians; at 90° an offset of (1,0) becomes (0,1).
		nextPos.x = Mathf.Cos(0.0174532924F * eulerZ) * _pos.x - Mathf.Sin(0.0174532924F * eulerZ) * _pos.y;
		nextPos.y = Mathf.Sin(0.0174532924F * eulerZ) * _pos.x + Mathf.Cos(0.0174532924F * eulerZ) * _pos.y;
		nextPos.z = _pos.z;
		transform.position = nextPos + target.position;
	}
}
