/*
 * Runs the calendar screen. It picks a title for the day count and keeps the play button faded out
 * and disabled until the calendar animation reports its end. On Escape or a play click it either
 * hides itself or, for the clamped last day, broadcasts the congratulations screen to every object
 * under its parent. Showing and fading come from CanvasController, and every entry point is a
 * Unity message or Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalendarCanvasController : CanvasController
{
	const string DEBUG_TAG = "CalendarCanvasController => ";

	//=====================================
	// Attributes
	//=====================================
	public Text titleTextComponent;

	public Button playButton;

	int _days;

	
	//=====================================
	// [Update]
	//=====================================
	void Update()
	{
		// Escape is ignored while this screen is hidden or a notification is shown, so it acts
		// only when the calendar is in front.
		if( IsVisible && !NotificationsCanvasController.IsShown )
		{
			if( Input.GetKeyDown(KeyCode.Escape) )
			{
				onPlayButtonClicked();
				return;
			}
		}
	}

	//======================================
	// (Receiving Message)
	// [OnCalendarScreenHide]
	//======================================
	public void OnCalendarScreenHide()
	{
		HideScreen();
	}

	//======================================
	// (Receiving Message)
	// [OnCongratulationsScreenShow]
	//======================================
	public void OnCongratulationsScreenShow()
	{
		HideScreen();
	}
	
	//================================
	// (Receiving Message)
	// [OnCalendarScreenShow]
	//================================
	public void OnCalendarScreenShow()
	{
		ShowScreen();

		DisablePlayButton();
	}
	//======================================
	// (Receiving Message)
	// [OnCalendarSetDays]
	//======================================
	public void OnCalendarSetDays( int days )
	{
		_days = days;

		// Uses the same 2..6 clamp as the calendar animation, so the title and the animation
		// agree: 1 shows the first-day text, and anything above 6 shows the bonus text.
		if( _days < 2 ){
			_days = 2;
		}
		if( _days > 6 ){
			_days = 6;
		}

		switch( _days )
		{
			case 2:
				titleTextComponent.text = "Yey! First day! There is more\ntomorrow, come and play!";
			break;
			case 3:
				titleTextComponent.text = "Day two! And there is more for you!";
			break;
			case 4:
				titleTextComponent.text = "Third day already? So keep this job steady!";
			break;
			case 5:
				titleTextComponent.text = "Day four! Almost on the shore!";
			break;
			default:
				titleTextComponent.text = "Fifth day and a... BONUS ITEM, YEY!";
			break;
		}
	}
	
	//======================================
	// (Button)
	// [OnPlayButtonClicked]
	//======================================
	private void onPlayButtonClicked()
	{
		// 6 is the last clamped day. Its broadcast also reaches this object, whose
		// OnCongratulationsScreenShow hides the screen. Other days disable the button again before
		// asking the parents to hide the calendar.
		if( _days == 6 )
		{
			transform.parent.BroadcastMessage("OnCongratulationsScreenShow");
		}
		else {
			DisablePlayButton();
			SendMessageUpwards( "OnCalendarScreenHide" );
		}

	}

	//======================================
	// (Receiving Message)
	// [OnCalendarAnimationFinished]
	//======================================
	void OnCalendarAnimationFinished()
	{
		EnablePlayButton();
	}

	void DisablePlayButton()
	{
		playButton.image.CrossFadeAlpha( 0.0f, 0.0f, true );
		playButton.interactable = false;
	}

	void EnablePlayButton()
	{
		playButton.image.CrossFadeAlpha( 1.0f, 0.2f, true );
		playButton.interactable = true;
	}
}
