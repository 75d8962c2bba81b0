/*
 * Tracks three active missions for the player's current mission level, which is kept in
 * PlayerPrefs. Awake reads the saved level and builds RunnerMission objects from the mission
 * descriptions whose difficultLevel matches it. Once registered with EventTracker in Start, the
 * manager forwards every event it receives to the missions not yet finished.
 * VerifyCompletedMissions levels up when all three are finished: it saves the new level, wipes the
 * stored progress of the new level's missions, rebuilds them and broadcasts OnMissionLevelUpdate.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour, IEventObserver
{
	// Debug
	public RunnerMission[] runnerMissions;
	public bool debugMode = false;

	public int Level = 1;

	private int _maxLevel = 15;
	public int MaxLevel
	{get { return _maxLevel; }}

	private int loadedMissionLevel = 1;

	private static MissionManager _instance = null;
	public static MissionManager Instance { get { return _instance; } }

	private string PlayerMissionLevelKey = "PlayerMissionLevelKey";

    void Awake()
    {
		_instance = this;
		runnerMissions = new RunnerMission[3];
        MissionEvent.Setup();

		Level = PlayerPrefs.GetInt(PlayerMissionLevelKey, 1);
		loadedMissionLevel = Level;

        InitializeMissions();
    }

	/// <summary>
	/// Both multipliers return the level unchanged as a float; level 4 gives 4.0.
	/// </summary>
	public float GetLevelMultiplier()
	{
		return (float)(Level);
	}

	public float GetReducedLevelMultiplier()
	{
		return (float)(Level);
	}

	public static RunnerMission GetRunnerMission(int id)
	{
		RunnerMission m = null;
		
		// Returns null for ids outside 0 to 2 or past the array's length.
		if (id >= 0 && id < 3 && id < Instance.runnerMissions.Length)
		{
			m = Instance.runnerMissions[id];
		}

		return m;
	}

	public void RestartIncompleteMissions()
	{
		for(int i = 0; i < 3; ++i)
		{
			if (!runnerMissions[i].IsFinished)
			{
				runnerMissions[i].Restart();
			}
		}
	}

	private void InitializeMissions()
	{
		MissionDescription[] missions_loaded = null;
		// At the top level the previous level's set is loaded, so level 15 shows level 14's
		// missions again.
		if (Level == _maxLevel)
		{
			missions_loaded = LoadMissionsFrom(_maxLevel - 1);
		}
		else
		{
			missions_loaded = LoadMissionsFrom(Level);
		}

		// Stops at three missions or at the loaded array's length, whichever is smaller.
		for(int i = 0; i < 3 && i< missions_loaded.Length; ++i)
		{
			runnerMissions[i] = new RunnerMission(missions_loaded[i]);
		}
	}

	// Use this for initialization
    void Start () 
	{
        EventTracker.Instance.AddObserver(this);
	}
	
	void OnDestroy () 
	{
        EventTracker.Instance.RemoveObserver(this);
	}


	void Update () 
	{
	}

	public void VerifyCompletedMissions()
	{
		bool missions_success = true;

		for(int i = 0; i < 3; ++i)
		{
			missions_success = missions_success && runnerMissions[i].IsFinished;
		}

		if (missions_success)
		{
			CompleteMissionsToNextLevel();
		}
	}

	private void CompleteMissionsToNextLevel()
	{
		// Once at the maximum level, finishing all missions changes nothing more.
		if (Level >= _maxLevel)
			return;

		Level++;
		PlayerPrefs.SetInt(PlayerMissionLevelKey, Level);
		SelveFenAnalytics.Instance.OnMissionLevelUp(Level);

		// Stored progress for the new level's missions is reset to 0, and their completion cleared,
		// before they are built.
		LoadMissionsFrom(Level).EraseData();

		InitializeMissions();
		// BroadcastMessage reaches components on this GameObject and its children.
		BroadcastMessage ("OnMissionLevelUpdate");

		
		if (Level == _maxLevel) {
            EventTracker.Instance.SetEvent("Achievement.AllMissionsCompleted", 1f);//for the achievement AllMissionsCompleted
        }
	}

	private MissionDescription[] LoadMissionsFrom(int level)
	{
		MissionDescription[] buffer = MissionDefinitionByLevel.Define();
		MissionDescription[] result = new MissionDescription[3];

		int j = 0;
		// Scans the first 72 definitions and keeps those matching the level in definition order;
		// slots stay null if fewer than three match.
		for(int i = 0; i < 72; ++i)
		{
			if (buffer[i].difficultLevel == level)
			{
				result[j] = buffer[i];
				++j;
			}
		}

		return result;
	}

    public void ReceiveEvent(string eventName, float eventValue)
    {        
        // During the tutorial only the OpenGameStore event gets through to missions.
        if (GameManager.IsOnTutorial && eventName != "OpenGameStore")
        {
            return;
        }

		for(int i = 0; i < 3; ++i)
		{
        	// Finished missions stop receiving events, so their progress can't change further.
        	if (!runnerMissions[i].IsFinished){
            	runnerMissions[i].ReceiveEvent(eventName, eventValue);
			}
        }
    }
}

public static class MissionManagerExtensions
{
	public static void EraseData(this MissionDescription[] missions)
	{
		foreach(MissionDescription m in missions)
		{
			m.EraseData();
		}
	}

	public static void EraseData(this MissionDescription missionDescription)
	{
		// Stored progress becomes 0, and the notification key, made from the same prefs key with a
		// suffix, is deleted.
		PlayerPrefs.SetFloat(missionDescription.GetPrefsKey(), 0);
		PlayerPrefs.DeleteKey(missionDescription.GetPrefsKey() + "_Notification");
	}
}
