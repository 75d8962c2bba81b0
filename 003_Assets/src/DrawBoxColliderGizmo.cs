/*
 * Empty component; its attribute makes Unity add a BoxCollider2D with it.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class DrawBoxColliderGizmo : MonoBehaviour 
{
 
}
