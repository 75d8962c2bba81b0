/*
 * Keeps lifetime gameplay statistics in PlayerPrefs and reports them through GA.API.Design. Other
 * code calls the public On* methods during a run, which update the power-up and spin counters as
 * they happen. OnGameOver adds the run's distance, coins and score to the stored sums, counts the
 * run, and sends means and maxima over all runs. Awake publishes the static Instance and Start
 * records the player's starting x, which OnGameOver relies on.
 */
using UnityEngine;

public class SelveFenAnalytics : MonoBehaviour {
    void Awake(){
        // The last instance to wake replaces any earlier one; Instance stays null until some
        // instance wakes.
        _instance = this;

    }
    
    // Start is called before the first frame update
    void Start () {
        player = GameManager.Instance.GetPlayer ();
        startedDistance = player.transform.position.x;
    }
    
    public void OnPowerUpCreated () {
        int totalPowerUpsCreated = PlayerPrefs.GetInt (_totalPowerUpsCreatedPrefsKeys, 0);
        totalPowerUpsCreated++;
        PlayerPrefs.SetInt (_totalPowerUpsCreatedPrefsKeys, totalPowerUpsCreated);
    }
    
    public void OnPowerUpTaken () {
        int totalPowerUpsCollected = PlayerPrefs.GetInt (_totalPowerUpsTakenPrefsKeys, 0);
        totalPowerUpsCollected++;
        PlayerPrefs.SetInt (_totalPowerUpsTakenPrefsKeys, totalPowerUpsCollected);
    }
    
    public void OnMissionLevelUp (int level) {
        int totalPlayedRuns = PlayerPrefs.GetInt (_totalNumberRunsPrefsKeys, 0);
        // At level 5 the event name is "game:missions:levelUpToLv5", and its value is the stored
        // run count, not the level.
        string missionName = "game:missions:" + "levelUpToLv" + level;
        GA.API.Design.NewEvent (missionName, totalPlayedRuns);
    }
    
    public void OnScoreSpinPoint (int points) {
        float cumulativeNumberSpins = 0;
        cumulativeNumberSpins = PlayerPrefs.GetFloat (_totalNumberSpinsPrefsKeys, 0);
        // Each call counts as one spin, stored as a float alongside the running point total.
        cumulativeNumberSpins++;
        PlayerPrefs.SetFloat (_totalNumberSpinsPrefsKeys, cumulativeNumberSpins);
        
        float cumulativeSpinPoints = 0;
        cumulativeSpinPoints = PlayerPrefs.GetFloat (_totalSpinPointsPrefsKeys, 0);
        cumulativeSpinPoints += points;
        PlayerPrefs.SetFloat (_totalSpinPointsPrefsKeys, cumulativeSpinPoints);
        
        float maxSpinPointsForAllRuns = 0;
        maxSpinPointsForAllRuns = PlayerPrefs.GetFloat (_maxSpinPointsPrefsKeys, 0);
        // Keeps the highest points of any single call: with a stored maximum of 40, a call with 25
        // leaves 40 and a call with 60 stores 60.
        maxSpinPointsForAllRuns = points > maxSpinPointsForAllRuns ? points : maxSpinPointsForAllRuns;
        PlayerPrefs.SetFloat (_maxSpinPointsPrefsKeys, maxSpinPointsForAllRuns);
    }
    
    public void OnGameOver () {
        // Distance is horizontal only, measured from the x recorded in Start.
        float totalDistance = player.transform.position.x - startedDistance;
        sumDistanceInAllRuns = PlayerPrefs.GetFloat (_totalDistancePrefsKeys, 0);
        sumDistanceInAllRuns += totalDistance;
        PlayerPrefs.SetFloat (_totalDistancePrefsKeys, sumDistanceInAllRuns);
        
        float maxDistancePlayed = PlayerPrefs.GetFloat (_maxDistancePrefsKeys, 0);
        maxDistancePlayed = totalDistance > maxDistancePlayed ? totalDistance : maxDistancePlayed;
        PlayerPrefs.SetFloat (_maxDistancePrefsKeys, maxDistancePlayed);
        
        int totalPlayedRuns = PlayerPrefs.GetInt (_totalNumberRunsPrefsKeys, 0);
        // The run counter goes up before any mean is taken, so each division by totalPlayedRuns
        // has a divisor of at least 1; sums of 300 points over 3 runs give a mean of 100.
        totalPlayedRuns++;
        PlayerPrefs.SetInt (_totalNumberRunsPrefsKeys, totalPlayedRuns);
        
        float meanDistanceInAllRuns = sumDistanceInAllRuns / totalPlayedRuns;
        
        sumCoinsInAllRuns = PlayerPrefs.GetFloat (_totalCoinsPrefsKeys, 0);
        sumCoinsInAllRuns += ScoreManager.Instance.totalCoinsCollected;
        PlayerPrefs.SetFloat (_totalCoinsPrefsKeys, sumCoinsInAllRuns);
        
        float meanCoinsInAllRuns = sumCoinsInAllRuns / totalPlayedRuns;
        
        sumPointsInAllRuns = PlayerPrefs.GetFloat (_totalPointsPrefsKeys, 0);
        sumPointsInAllRuns += ScoreManager.Instance.totalScore;
        PlayerPrefs.SetFloat (_totalPointsPrefsKeys, sumPointsInAllRuns);
        
        float meanPointsInAllRuns = sumPointsInAllRuns / totalPlayedRuns;
        
        int totalPowerUpsCollected = PlayerPrefs.GetInt (_totalPowerUpsTakenPrefsKeys, 0);
        int totalPowerUpsCreated = PlayerPrefs.GetInt (_totalPowerUpsCreatedPrefsKeys, 0);
        
        float cumulativeNumberSpins = PlayerPrefs.GetFloat (_totalNumberSpinsPrefsKeys, 0);
        float cumulativeSpinPoints = PlayerPrefs.GetFloat (_totalSpinPointsPrefsKeys, 0);
        float maxSpinPointsForAllRuns = PlayerPrefs.GetFloat (_maxSpinPointsPrefsKeys, 0);
        NewGAEvent ("game:spins:meanNumberSpinsInRun", cumulativeNumberSpins / totalPlayedRuns);
        // Max with 1 keeps the divisor above zero before any spin is recorded; the power-up rate
        // below does the same.
        NewGAEvent ("game:spins:meanSpinsPoints", cumulativeSpinPoints / Mathf.Max (cumulativeNumberSpins, 1));
        NewGAEvent ("game:spins:maxSpinsPoints", maxSpinPointsForAllRuns);
        
        NewGAEvent ("game:powerUps:takenOnRun", totalPowerUpsCollected * 1f / totalPlayedRuns);
        // The share of created power-ups never taken: 10 created and 7 taken gives 0.3.
        NewGAEvent ("game:powerUps:lostRate", (totalPowerUpsCreated - totalPowerUpsCollected) * 1f / Mathf.Max (totalPowerUpsCreated, 1));
        
        NewGAEvent ("game:meanDistanceTravelled", meanDistanceInAllRuns);
        NewGAEvent ("game:maxDistanceTravelled", maxDistancePlayed);
        NewGAEvent ("game:meanPointsScored", meanPointsInAllRuns);
        NewGAEvent ("game:meanCoinsCollected", meanCoinsInAllRuns);
    }

    private static SelveFenAnalytics _instance = null;

    public static SelveFenAnalytics Instance {
        get {
            return _instance;
        }
    }

    public float startedDistance;
    public float sumDistanceInAllRuns;
    public float sumCoinsInAllRuns;
    public float sumPointsInAllRuns;

    public int totalRuns;

    GameObject player;
    string _totalDistancePrefsKeys = "SELVEFEN_ANALYTICS_DISTANCE_TRAVELLED";
    string _maxDistancePrefsKeys = "SELVEFEN_ANALYTICS_MAX_DISTANCE_TRAVELLED";
    string _totalCoinsPrefsKeys = "SELVEFEN_ANALYTICS_TOTAL_COINS";
    string _totalPointsPrefsKeys = "SELVEFEN_ANALYTICS_TOTAL_POINTS";
    string _totalNumberRunsPrefsKeys = "SELVEFEN_ANALYTICS_TOTAL_NUMBER_RUNS";
    string _totalNumberSpinsPrefsKeys = "SELVEFEN_ANALYTICS_TOTAL_NUMBER_SPINS";
    string _totalSpinPointsPrefsKeys = "SELVEFEN_ANALYTICS_TOTAL_SPIN_POINTS";
    string _maxSpinPointsPrefsKeys = "SELVEFEN_ANALYTICS_TOTAL_MAX_SPIN_POINT";
    string _totalPowerUpsCreatedPrefsKeys = "SELVEFEN_ANALYTICS_TOTAL_POWER_UPS_CREATED";
    string _totalPowerUpsTakenPrefsKeys = "SELVEFEN_ANALYTICS_TOTAL_POWER_UPS_TAKEN";
    
    void NewGAEvent(string eventName, float eventValue)
    {
        GA.API.Design.NewEvent(eventName, eventValue);
        // Every metric is sent twice, once plain and once tagged with the mission level; at level
        // 3, "game:meanPointsScored" is also sent as "game:meanPointsScored:ByLv3".
        GA.API.Design.NewEvent(eventName + ":ByLv"+ MissionManager.Instance.Level, eventValue);
    }
}
