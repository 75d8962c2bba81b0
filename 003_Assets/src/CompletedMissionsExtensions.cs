/*
 * Returns the missions set in m2 but not in m1, checking Mission1 to Mission3 one by one. For
 * example, m1 = Mission1 and m2 = Mission1|Mission3 gives Mission3. Flags other than these three
 * are never returned.
 */
using UnityEngine;

public static class CompletedMissionsExtensions
{
	public static CompletedMissions compareCompleted(this CompletedMissions m1, CompletedMissions m2)
	{
		CompletedMissions m = CompletedMissions.None;

		if( ( m1 & CompletedMissions.Mission1 ) != CompletedMissions.Mission1 && 
		   	( m2 & CompletedMissions.Mission1 ) == CompletedMissions.Mission1 )
		{
			m |= CompletedMissions.Mission1;
		}
		
		if( ( m1 & CompletedMissions.Mission2 ) != CompletedMissions.Mission2 && 
		   	( m2 & CompletedMissions.Mission2 ) == CompletedMissions.Mission2 )
		{
			m |= CompletedMissions.Mission2;
		}

		if( ( m1 & CompletedMissions.Mission3 ) != CompletedMissions.Mission3 && 
		   	( m2 & CompletedMissions.Mission3 ) == CompletedMissions.Mission3 )
		{
			m |= CompletedMissions.Mission3;
		}

		return m;
	}
}
