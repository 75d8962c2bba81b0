/*
 * Empty component; its attribute makes Unity add a CircleCollider2D with it.
 */
using UnityEngine;

[RequireComponent(typeof(CircleCollider2D))]
public class DrawCircleColliderGizmo : MonoBehaviour 
{
}
