/*
 * Base for GUI screens. Awake moves the canvas under the GUI manager in overlay mode and starts it
 * invisible, with child animators and the raycaster off. ShowScreen and HideScreen then fade the
 * CanvasGroup alpha over 0.25 s of unscaled time through one shared coroutine. Input and
 * raycasting turn on only once a fade reaches full alpha, and animators turn off only once it
 * reaches zero.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof(CanvasGroup) )]
public class CanvasController : TimeScaleIndependentUpdate 
{
	//=====================================
	// Attributes
	//=====================================
	protected GameObject guiManager;

	protected GraphicRaycaster raycaster;

	protected Canvas canvas;
	protected CanvasGroup canvasGroup;

	protected Animator[] childAnimators;

	private IEnumerator fade;

	protected virtual void Awake()
	{
		// Getting the gui gameobject
		guiManager = GUIManager.Instance.gameObject;

		// Changing the gui parent
		transform.SetParent( guiManager.transform );

		// Changing the canvas to screen space overlay mode
		canvas = GetComponent<Canvas>();
		canvas.renderMode = RenderMode.ScreenSpaceOverlay;
		canvas.worldCamera = guiManager.camera;
		canvas.sortingLayerName = "GUI";

		// Making the canvas invisible and non interactable
		canvasGroup = GetComponent<CanvasGroup>();
		canvasGroup.alpha = 0;
		canvasGroup.blocksRaycasts = false;
		canvasGroup.interactable = false;

		// Getting the list of children's animators
		childAnimators = GetComponentsInChildren<Animator>();

		ToggleChildAnimators(false);

		// Getting the canvas graphic raycaster
		raycaster = GetComponent<GraphicRaycaster>();

		ToggleGraphicRaycaster(false);
	}

	/// <summary>
	/// Flips at the start of a show or hide, not at the end of the fade. A repeated call is
	/// therefore ignored, and IsVisible can be true while alpha is still rising.
	/// </summary>
	public bool IsVisible{
		get;
		protected set;
	}

	protected virtual void ShowScreen()
	{
		if( !IsVisible )
		{
			IsVisible = true;
			ToggleChildAnimators( true );
			
			// Stopping the running fade first keeps a hide and a show from fighting over alpha.
			// The new fade starts from the current alpha.
			if( fade != null ) StopCoroutine( fade );
			fade = UpdateCanvasGroupAlpha( canvasGroup.alpha, 1.0f, 0.25f );
			StartCoroutine( fade );
		}
	}

	protected virtual void ToggleChildAnimators( bool toggle ){
		for( int i = 0; i < childAnimators.Length; i++ )
		{
			if( childAnimators[i] != null ){
				childAnimators[i].enabled = toggle;
			}
		}
	}

	protected virtual void ToggleGraphicRaycaster( bool toggle )
	{
		if( raycaster != null )
		{
			raycaster.enabled = toggle;
		}
	}

	protected virtual IEnumerator UpdateCanvasGroupAlpha( float from, float to, float time )
	{
		float startTime = Time.unscaledTime;
		float step = 0;
		// Loops until alpha equals the target exactly, which it reaches because Lerp clamps its
		// factor. For example, fading from 0 to 1 over 0.25 s gives 0.4 at 0.1 s and 1 at 0.25 s
		// or later.
		while(canvasGroup.alpha != to)
		{
			step = Time.unscaledTime - startTime;
			canvasGroup.alpha = Mathf.Clamp01( Mathf.Lerp( from, to, ( step / time ) ) );
			yield return TimeScaleIndependentWaitForSeconds( Time.unscaledDeltaTime );
		}

		if( canvasGroup.alpha == 1.0f )
		{
			canvasGroup.blocksRaycasts = true;
			canvasGroup.interactable = true;
			ToggleGraphicRaycaster(true);
		}
		else if( canvasGroup.alpha == 0.0f )
		{
			canvasGroup.blocksRaycasts = false;
			canvasGroup.interactable = false;
			ToggleChildAnimators(false);
			ToggleGraphicRaycaster(false);
		}
	}

	protected virtual void HideScreen()
	{
		if( IsVisible )
		{
			IsVisible = false;
				
			if( fade != null ) StopCoroutine( fade );
			fade = UpdateCanvasGroupAlpha( canvasGroup.alpha, 0.0f, 0.25f );
			StartCoroutine( fade );
		}
	}
}
