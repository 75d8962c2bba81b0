/*
 * Maps a prefab path to a Y position by substring tests run in order. The first listed name the
 * path contains decides the value, and a path matching none gets 0.
 */
using UnityEngine;

public class PrefabsSpecifics
{
	
	public PrefabsSpecifics ()
	{
	}
	
	/// <summary>
	/// Matching uses Contains, so for example "Prefabs/Island_Tall_Default_2" returns -1.078884.
	/// </summary>
	public static float PrefabOnWaterPosY(string prefabPath) {
		if (prefabPath.Contains("Island_Short_Default")) {
			return -1.087228f;
		} else if (prefabPath.Contains("Island_Tall_Default")) {
			return -1.078884f;
		} else if (prefabPath.Contains("Box_OnWater_Default")) {
			return 0.04010026f;
		} else if (prefabPath.Contains("IronBox_OnWater_Default")) {
			return 0.04010026f;
		} else if (prefabPath.Contains("IronBox_OnWater_Chains")) {
			return 0.04010026f;
		} else if (prefabPath.Contains("Platform_OnWater_Default")) {
			return -0.1912788f;
		} else if (prefabPath.Contains("Ramp_OnWater_Default")) {
			return -0.2189596f;
		} else if (prefabPath.Contains("Checkpoint_OnWater_Default")) {
			return 0.5104746f;
		} else if (prefabPath.Contains("Bomb_OnWater_Default")) {
			return -0.25f;
		} else if (prefabPath.Contains("WoodPole_OnWater")) {
			return -0.25f;
		} else if (prefabPath.Contains("Warning_Sign_01_OnWater")) {
			return 0.45f;
		}
		
		return 0.0f;
	}
}
