/*
 * Finds and caches the object tagged as GUI camera on first use, and fades it in or out through
 * the FadeSprite in its children.
 */
using UnityEngine;

public class GUICameraManager : MonoBehaviour {
	//Static instance
	private static GameObject _guiCamera;

	public static GameObject GUICamera
	{
		get
		{
			if(_guiCamera == null)
			{
				_guiCamera = GameObject.FindGameObjectWithTag(Tags.GUICamera);
			}
			
			return _guiCamera;
		}
	}

	public static void FadeIn()
	{
		GUICamera.GetComponentInChildren<FadeSprite>().FadeIn();
	}

	public static void FadeOut()
	{
		GUICamera.GetComponentInChildren<FadeSprite>().FadeOut();
	}
}
