/*
 * Tracks the player's scoring maneuvers. While one is under way, each frame sends the trick name
 * and its current points to the GUI manager. When it finishes, the points are added to the total
 * score, reported to analytics and passed back to every maneuver, and trick events fire based on
 * the description text. Awake adds the maneuver components before collecting them, so the lookup
 * has to come after the adds.
 */
using UnityEngine;

public class PlayerScoreController : MonoBehaviour
{
	public GUIManager guiManager;

	private PlayerController _playerController;

	protected ManeuverTextController maneuverTextController;

	private float _touchdownTime;
	private float _currentDoubleJumpPoints;
	private float _rollingTime;

	private int _pointsPerSecondOnDoubleJump = 100;
	private int _baseDoubleJumpTouchdownBonus = 10;

	public ScoringManeuver[] maneuvers;

	public RollingManeuver rollingManeuver;

	public bool isComputingDoubleJumpPoints
	{
		get;
		private set;
	}

	public bool isComputingDoubleJumpTouchdownBonusPoints
	{
		get;
		private set;
	}

	public bool shouldIgnoreNextTouchdown
	{
		get;
		private set;
	}

	string oldManeuverDescription = string.Empty;
	int oldManeuverPoint = 0;

	bool _isOnManeuver = false;

	void Awake()
	{
		gameObject.AddComponent<RollingManeuver>();
		gameObject.AddComponent<ReachingMilestone>();
		gameObject.AddComponent<UnderWaterSpinningManeuver>();

		_playerController = GetComponent<PlayerController>();

		TryToSetupManeuvers();
	}

	public void TryToSetupManeuvers()
	{
		maneuvers = gameObject.transform.GetComponents<ScoringManeuver>();
		rollingManeuver = gameObject.transform.GetComponent<RollingManeuver>();
	}

	void Update()
	{
		if(_isOnManeuver)
		{
			ShowManeuverText();
		}
	}

	public void OnManeuverStart(ScoringManeuver maneuver)
	{
		_isOnManeuver = true;

		oldManeuverDescription = maneuver.maneuverDescription;
	}

	public void OnManeuverCancel(ScoringManeuver maneuver)
	{		
		if(_isOnManeuver)
		{
			_isOnManeuver = false;
			
			CancelManeuverText();
		}
	}

	public void OnManeuverFinish(ScoringManeuver maneuver)
	{
		if(_isOnManeuver)
		{
			_isOnManeuver = false;

			FinishManeuverText();

			var finalPoints = GetCurrentManeuverPoint();

			ScoreManager.Instance.totalScore += finalPoints;
			SelveFenAnalytics.Instance.OnScoreSpinPoint(finalPoints);

			OnScorePoints(finalPoints);

			string maneuverDescription = GetManeuverDescription();

			// This is a substring match on the built description, which is the rolling trick-level
			// text placed before the top maneuver's name.
			if(maneuverDescription.Contains("Legendary"))
			{
				EventTracker.Instance.SetEvent("LegendarySpinTrick", 1);
				EventTracker.Instance.SetEvent("LegendaryUnderwaterYoyoSpinning", 1);
			}

			if(maneuverDescription.Contains("Great"))
			{
				EventTracker.Instance.SetEvent("GreatUnderwaterYoyoSpinning", 1);
			}
		}
	}

	void OnScorePoints(int points)
	{
		foreach(ScoringManeuver maneuver in maneuvers)
		{
			maneuver.OnScorePoints(points);
		}
	}

	string GetManeuverDescription()
	{
		var description = string.Empty;

		int maxPriority = -1;

		foreach(ScoringManeuver maneuver in maneuvers)
		{
			// A maneuver can name the trick only if it has started and has positive points. The
			// highest priority wins. Because the comparison is strict, on equal priority the
			// maneuver earlier in the array keeps the name.
			if(maneuver.IsStarted() && maneuver.maneuverPriority > maxPriority && maneuver.currentManeuverPoint > 0)
			{
				description = maneuver.ManeuverName;
				maxPriority = maneuver.maneuverPriority;
			}
		}

		description = rollingManeuver.trickLevelDescription + description;

		return description;
	}

	int GetCurrentManeuverPoint()
	{
		var points = 0;

		foreach(ScoringManeuver maneuver in maneuvers)
		{
			if(maneuver.IsStarted())
			{
				// Each started maneuver's points are multiplied by the mission level and doubled
				// under 2x score. For example, 50 points at level 3 with 2x gives 300.
				int multiplier = MissionManager.Instance.Level;

				multiplier *= HUDCanvasController.IsUsing2xScore ? 2 : 1;

				points += (maneuver.currentManeuverPoint * multiplier);
			}
		}

		return points;
	}

	void ShowManeuverText()
	{
		var maneuverName = GetManeuverDescription();
		var points = GetCurrentManeuverPoint();

		// Nothing is shown while the total is zero or less. A positive total with no named
		// maneuver is shown as Spinning.
		if(points <= 0)
		{
			return;
		}
		else if(string.IsNullOrEmpty(maneuverName))
		{
			maneuverName = "Spinning";
		}

		guiManager.ShowTricksText(new TrickData() { description = maneuverName, points = points });

		oldManeuverDescription = maneuverName;
		oldManeuverPoint = points;
	}

	void CancelManeuverText()
	{
		guiManager.CancelTricksText();
	}
	
	void FinishManeuverText()
	{
		guiManager.HideTricksText();
	}

	void OnBadTouchdown()
	{
		// A bad touchdown is counted, and the base touchdown bonus of 10 is taken off the bonus
		// score.
		ScoreManager.Instance.totalBadTouchdowns++;
		ScoreManager.Instance.totalBonusScore -= _baseDoubleJumpTouchdownBonus;
	}
}
