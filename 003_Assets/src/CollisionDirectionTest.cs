/*
 * Component that also runs in edit mode; its Update does nothing.
 */
using UnityEngine;


[ExecuteInEditMode]
public class CollisionDirectionTest : MonoBehaviour
{
	void Update() {
	}
}
