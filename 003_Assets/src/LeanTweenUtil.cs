/*
 * Extension methods on GameObject that start LeanTween tweens for movement and for the alpha,
 * character size and color of its TextMesh children, each returning the LTDescr. The size and
 * color overloads without a start value read it from the current meshes and then call the overload
 * that takes one. Each update callback looks the meshes up again, so children added mid-tween are
 * changed too.
 */
using UnityEngine;
using System;

public static class LeanTweenUtil {
	
	public static LTDescr animateTo(this GameObject gameObject, Vector3 to, float time) {
		return LeanTween.move(gameObject, to, time);
	}
	
	/// <summary>
	/// Alpha always starts from 1, whatever the meshes currently show.
	/// </summary>
	public static LTDescr animateTextMeshAlpha(this GameObject gameObject, float to, float time) {
		System.Action<float> onUpdate = delegate(float alphaValue) {
			TextMesh[] meshes = gameObject.transform.GetComponentsInChildren<TextMesh>();
			foreach (TextMesh tm in meshes) {
				
				Color currentColor = tm.color;
				currentColor.a = alphaValue;
				tm.color = currentColor;
			}
		};
		return LeanTween.value(gameObject, onUpdate, 1, to, time);
	}
	
	/// <summary>
	/// The start size comes from the last TextMesh found, or 0 when there is none; for example size
	/// 0.2 with diff 0.05 tweens from 0.2 to 0.25.
	/// </summary>
	public static LTDescr animateTextMeshSize(this GameObject gameObject, float diff, float time) {	
		float textSize = 0;
		TextMesh[] meshes = gameObject.transform.GetComponentsInChildren<TextMesh>();
		foreach (TextMesh tm in meshes) {			
			textSize = tm.characterSize;			
		}
		return animateTextMeshSize(gameObject, textSize, textSize+diff, time);	
	}
	
	public static LTDescr animateTextMeshSize(this GameObject gameObject, float fromValue, float to, float time) {
		System.Action<float> onUpdate = delegate(float textSizeValue) {
			TextMesh[] meshes = gameObject.transform.GetComponentsInChildren<TextMesh>();
			foreach (TextMesh tm in meshes) {
				tm.characterSize = textSizeValue;
			}
		};
		return LeanTween.value(gameObject, onUpdate, fromValue, to, time);
	}
	
	/// <summary>
	/// The start color comes from the last mesh whose name lacks "shadow", or black when there is
	/// none; shadow meshes are never recolored.
	/// </summary>
	public static LTDescr animateTextMeshColor(this GameObject gameObject, Vector3 to, float time) {
		Vector3 fromValue = new Vector3(0,0,0); 
		TextMesh[] meshes = gameObject.transform.GetComponentsInChildren<TextMesh>();
		foreach (TextMesh tm in meshes) {
			if(!tm.name.Contains("shadow")){
				fromValue.x = tm.color.r;
				fromValue.y = tm.color.g;
				fromValue.z = tm.color.b;
			}
		}
		
		return animateTextMeshColor(gameObject, fromValue, to, time);		
	}
	
	public static LTDescr animateTextMeshColor(this GameObject gameObject, Vector3 fromValue, Vector3 to, float time) {
		System.Action<Vector3> onUpdate = delegate(Vector3 colorValue) {
			TextMesh[] meshes = gameObject.transform.GetComponentsInChildren<TextMesh>();
			foreach (TextMesh tm in meshes) {
				if(!tm.name.Contains("shadow")){
					// Alpha is forced to 1 on every update.
					Color currentColor = new Color(colorValue.x, colorValue.y, colorValue.z, 1);
					tm.color = currentColor;
				}
			}
		};
		return LeanTween.value(gameObject, onUpdate, fromValue, to, time);		
	}
}
