/*
 * Builds CompletedMissions flags for the current level from the first three MissionManager runner
 * missions: index 0 maps to Mission1, 1 to Mission2 and 2 to Mission3. runnerMissions needs at
 * least three entries.
 */
using UnityEngine;

public class Missions
{
	public static class CurrentLevel
	{
		public static CompletedMissions GetCompleted()
		{
			CompletedMissions completedMissions = CompletedMissions.None;

			RunnerMission[] missions = MissionManager.Instance.runnerMissions;

			for( int i = 0; i < 3; i++ )
			{
				if( missions[i].IsFinished )
				{
					if( i == 0 ){
						completedMissions |= CompletedMissions.Mission1;
					}
					else if( i == 1 ){
						completedMissions |= CompletedMissions.Mission2;
					}
					else{
						completedMissions |= CompletedMissions.Mission3;
					}
				}
			}

			return completedMissions;
		}
	}
}
