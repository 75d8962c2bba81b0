using UnityEngine;

/// <summary>
/// Parent class for all player scoring maneuvers.
/// It gives a standard API for a maneuver to start, procced and finish.
/// </summary>
public abstract class ScoringManeuver : MonoBehaviour
{
	/// <summary>
	/// Both strings are filled from the localization manager when the component is created, so it
	/// must be ready before any maneuver exists; subclasses overwrite them in SetupManeuver.
	/// </summary>
	public string maneuverDescription = I18NManager.languageManager.GetTextValue("Tricks.Text.Tricks");
	public string ManeuverName = I18NManager.languageManager.GetTextValue("Tricks.Text.Tricks");
	/// <summary>
	/// Subclasses set this in SetupManeuver, for example 2 for underwater spinning and 4 for the
	/// yo-yo.
	/// </summary>
	public int maneuverPriority = 0;
	public bool _isStarted = false;
	protected bool isShowingText = true;
	
	protected PlayerController playerController;
	protected ManeuverTextController maneuverTextController;
	public int currentManeuverPoint = 0;

	protected PlayerScoreController _playerScoreController;

	void Awake ()
	{
		// Taken before SetupManeuver so subclasses can rely on it; the score controller must sit
		// on the same GameObject.
		_playerScoreController = gameObject.GetComponent<PlayerScoreController>();
		SetupManeuver();
	}
	/// Method should be overwrited to create any preparations to starting or continue a maneuver.(It's called on Awake, need to be public)
	public virtual void SetupManeuver()
	{
		this.playerController = GetComponent<PlayerController>();
	}

	/// <summary>
	/// Per-frame state machine: while started, cancel is tested before finish, and update runs only
	/// when neither applies. A maneuver is never started and finished in the same frame.
	/// </summary>
	public void Update()
	{
		// No maneuver starts, progresses or scores during the tutorial.
		if (GameManager.IsOnTutorial) return;
		if (IsStarted())
		{
			//Should test if we are canceling a maneuver
			if (IdentifyManeuverCancel())
			{
				OnManeuverCancel();
			}
			else 
			{
				//Should test if we are finishing a maneuver
				if (IdentifyManeuverFinish())
				{
					OnManeuverFinish();
				}
				else
				{	
					// Should run updates on progress of maneuver
					OnManeuverUpdate();
				}
			}
		}
		// Should test if player is starting to do a maneuver
		else 
		{
			if (IdentifyManeuverStart())
			{
				OnManeuverStart();
			}
		}

	}

	//Test if the maneuver is started
	public virtual bool IsStarted()
	{
		return this._isStarted;
	}
	//Called when maneuver is started
	protected virtual void OnManeuverStart()
	{ 
		this._isStarted = true;
		// The flag is set before reporting, so the score controller already sees the maneuver as
		// started.
		this._playerScoreController.OnManeuverStart(this);
	}
	//Called when cancel a maneuver, like colliding with a box or turning the player sprite.
	protected virtual void OnManeuverCancel()
	{
		this._isStarted = false;
		this._playerScoreController.OnManeuverCancel(this);

		// Cleared after reporting, so the score controller can still read the points while
		// handling the cancel.
		currentManeuverPoint = 0;
	}
	//Called in each update while a maneuver is not started, canceled or finished.
	protected virtual void OnManeuverUpdate()
	{
		// Passing false keeps the running preview silent; only the finish call uses the default
		// that plays audio.
		currentManeuverPoint = CalculatePoints(false);
	}
	//Called when finish a maneuver. Calculates the points and reports them to the score controller.
	protected virtual void OnManeuverFinish()
	{
		int points = CalculatePoints();
		currentManeuverPoint = points;

		// currentManeuverPoint holds the final points only during this call; the score controller
		// must read them here because they are reset to 0 right after.
		this._playerScoreController.OnManeuverFinish(this);
		this._isStarted = false;

		currentManeuverPoint = 0;
	}

	public virtual void OnScorePoints(int points) { }

	//Indentify if the player is trying to do a maneuver. can use diferent things in each maneuvers, speed, fire, isSpinning, etc
	protected abstract bool IdentifyManeuverStart();
	//Throw this things to cancel a maneuver finish
	protected abstract bool IdentifyManeuverCancel();
	//After some tests, if return true, will try to calculate points and finish a maneuver.
	protected abstract bool IdentifyManeuverFinish();
	/// <summary>
	/// Default gives no points; scoring maneuvers override this.
	/// </summary>
	protected virtual int CalculatePoints(bool playAudio = true)
	{
		return 0;
	}
}
