/*
 * Forwards Unity's 2D collision and trigger messages for this object to delegates that other
 * scripts assign, so they can react without a script of their own on this object. Each message
 * handler calls its matching delegate only when one is set, passing the event data plus this
 * object's collider as sender.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class Collision2DHandler : MonoBehaviour {
	
	/// <summary>
	/// The sender argument lets one handler subscribed to several objects tell which collider
	/// raised the event.
	/// </summary>
	public delegate void Collision2DDelegate(Collision2D collision,Collider2D sender);
	public delegate void Trigger2DDelegate(Collider2D other,Collider2D sender);

	//--------------------------
	//	public attributes
	//--------------------------
	public Collision2DDelegate OnCollisionEnter{get;set;}
	public Collision2DDelegate OnCollisionStay{get;set;}
	public Collision2DDelegate OnCollisionExit{get;set;}
	
	public Trigger2DDelegate OnTriggerEnter{get;set;}
	public Trigger2DDelegate OnTriggerStay{get;set;}
	public Trigger2DDelegate OnTriggerExit{get;set;}
	
	//--------------------------
	//	private methods
	//--------------------------
	void OnCollisionEnter2D(Collision2D collision) {
		// The properties start null, and invoking a null delegate would throw, so an unassigned
		// event is simply ignored.
		if (OnCollisionEnter != null) {
			OnCollisionEnter.Invoke(collision,collider2D);
		}//if
	}//method
	
	void OnCollisionStay2D(Collision2D collision) {
		if (OnCollisionStay != null) {
			OnCollisionStay.Invoke(collision,collider2D);
		}//if
	}//method
	
	void OnCollisionExit2D(Collision2D collision) {
		if (OnCollisionExit != null) {
			OnCollisionExit.Invoke(collision,collider2D);
		}//if
	}//method
	
	
	
	void OnTriggerEnter2D(Collider2D other) {
		if (OnTriggerEnter != null) {
			OnTriggerEnter.Invoke(other,collider2D);
		}//if
	}//method
	
	void OnTriggerStay2D(Collider2D other) {
		if (OnTriggerStay != null) {
			OnTriggerStay.Invoke(other,collider2D);
		}//if
	}//method
	
	void OnTriggerExit2D(Collider2D other) {
		if (OnTriggerExit != null) {
			OnTriggerExit.Invoke(other,collider2D);
		}//if
	}//method
}
