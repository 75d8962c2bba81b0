/*
 * Plays the calendar's day-completed animation state for a day count. It also reports the end of
 * an animation to its parents, so the canvas controller can enable its play button again.
 */
using UnityEngine;


public class CalendarAnimationController : MonoBehaviour
{
    //=====================================
    // Attributes
    //=====================================
    public Animator animator;

	int _days;


    //=====================================
    // Messages receivers
    //=====================================
    void OnAnimationEnded()
    {
        SendMessageUpwards( "OnCalendarAnimationFinished" );
    }

	//======================================
	// (Receiving Message)
	// [OnCalendarSetDays]
	//======================================
	public void OnCalendarSetDays( int days )
	{
		_days = days;

		// Clamping to 2..6 keeps the switch in range: 0 plays DayOneCompleted, and 9 reaches the
		// default and plays DayFiveCompleted.
		if( _days < 2 ){
			_days = 2;
		}
		if( _days > 6 ){
			_days = 6;
		}

		switch( _days )
		{
			case 2:
				animator.Play("DayOneCompleted");
			break;
			case 3:
				animator.Play("DayTwoCompleted");
			break;
			case 4:
				animator.Play("DayThreeCompleted");
			break;
			case 5:
				animator.Play("DayFourCompleted");
			break;
			default:
				animator.Play("DayFiveCompleted");
			break;
		}
	}

    
}
