using UnityEngine;


/// <summary>
/// Sprite button.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
[RequireComponent(typeof(Collider2D))]
public class SpriteButton : MonoBehaviour 
{
	/// <summary>
	/// OnClickedSignal event handler.
	/// </summary>
    public delegate void OnClickedSignal();
	
	/// <summary>
	/// OnPressedSignal event handler.
	/// </summary>
    public delegate void OnPressedSignal();

	/// <summary>
	/// The normal sprite.
	/// </summary>
	public Sprite normalSprite;
	
	/// <summary>
	/// The active sprite tap pressed.
	/// </summary>
	public Sprite activeSprite;
	
	/// <summary>
	/// The clicked time threshold on button pressed, 
	/// if clicked time is greater this value Clicked event will be fired.
	/// </summary>
	public float clickedTime = 0.5f;
	
	/// <summary>
	/// The on clicked handler.
	/// </summary>
	public OnClickedSignal onClickedHandler;
	
	/// <summary>
	/// The on pressed handler.
	/// </summary>
    public OnPressedSignal onPressedHandler;
	
	/// <summary>
	/// Block the button input.
	/// </summary>
	public bool blockInput = false;
	
	protected bool isPressed = false;
	protected float pressedTime = 0;
	protected SpriteRenderer spriteRenderer;
	
	//previous time since startup
	protected float previousTimeSinceStartup;
	
	protected virtual void Awake ()
    {
		spriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	protected virtual void Start()
	{
		if (normalSprite)
        {
			spriteRenderer.sprite = normalSprite;
		}
		
		// Real time is used so click timing keeps working while timeScale is zero.
		previousTimeSinceStartup = Time.realtimeSinceStartup;
	}
	

	protected virtual void Update ()
    {
		// While input is blocked the time baseline is not advanced, so the first frame after
		// unblocking sees the whole blocked span.
		if (blockInput) return;
		
		var nowTimeSinceStartup = Time.realtimeSinceStartup;		
		var deltaTime = nowTimeSinceStartup - previousTimeSinceStartup;
		previousTimeSinceStartup = nowTimeSinceStartup;
		
		//handle clicked event
		if (isPressed && pressedTime < clickedTime)
        {
			pressedTime += deltaTime;	
		}
				
		// released before timetreshold - fire clicked
        else if (pressedTime > 0f && pressedTime < clickedTime)
        {
            pressedTime = 0;
		
			if (onClickedHandler != null)
			{
				onClickedHandler();
			}
		}
	}
			
	protected virtual void OnPressed()
    {
		if (blockInput)
        {
			return;
		}
		
		isPressed = true;
		// The timer restarts on every press.
		pressedTime = 0;
		
		//handle pressed sprite 
		if (activeSprite)
        {
			spriteRenderer.sprite = activeSprite;
		}

        // A Master Audio custom event plays the button sound.
        MasterAudio.FireCustomEvent("OnButtonPressed");
		
		if (onPressedHandler != null)
		{
			onPressedHandler();
		}
	}
	
	protected virtual void OnReleased()
    {       
		if (blockInput)
        {
			return;
		}
		
		isPressed = false;
		
		//set normal sprite
		if (normalSprite)
        {
			spriteRenderer.sprite = normalSprite;
		}
	}
	
	protected virtual void OnLostFocus()
    {
		if (blockInput)
        {
			return;
		}
		
		// Setting the timer to clickedTime makes sure losing focus never fires a click.
		pressedTime = clickedTime;
		
		OnReleased();
	}
}
