/*
 * Annotates every chunk in place from the prefab paths of its game elements and returns the same
 * array. For each chunk it clears and refills the checkpoint flag, the nearest checkpoint x,
 * estimated extra time and power-up counts, then sets the crossing width from the margins. The
 * generators read these fields when budgeting distance and scoring. Alongside, it tallies
 * per-category and per-difficulty counts and the largest element count into locals that are not
 * returned.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class LevelChunksAnalyzer
{
	public static LevelChunkData[] AnalyzeMetadata (LevelChunkData[] _levelChunksData)
	{
        int totalCheckpoints = 0;
        int totalChunkWithPowerUpCount = 0;
		float maxDistanceCrossChunk = 0;
		float maxDistanceToReachCheckpoint = 0;

		int totalBoxes = 0;
		int issueWithBoxes = 0;
		int totalIslandsSubmerg = 0;
		int issueWithIslands = 0;
		int totalBonusRings = 0;
		int issueWithBonusRings = 0;
		int totalRampsAndPlatforms = 0;
		int issueWithRampsAndPlatforms = 0;
		int totalWaterPlatforms = 0;
		int issueWithWaterPlatform = 0;
		int totalRedColors = 0;
		int issueWithRedColores = 0;
		int totalIslandsUpp = 0;
		int issueWithUppIslands = 0;

        int totalGameElements = 0;
        int maxGameElements = 0;

        Dictionary<int, int> chunksPerLevelDifficulty = new Dictionary<int, int> ();
		Dictionary<int, int> chunksPerLevelDifficultyWithPowerUp = new Dictionary<int, int> ();
		Dictionary<int, int> chunksPerLevelDifficultyWithMagnet = new Dictionary<int, int> ();

		for (int cIndex = 0; cIndex < _levelChunksData.Length; cIndex++) {
			
			// float.MaxValue means no checkpoint seen yet; it is turned into -1 after the scan.
			float distanceToReachCheckpoint = float.MaxValue;
			// Counters are reset first, so analyzing an already annotated array, as each generator
			// constructor does, yields the same values rather than doubled ones.
			_levelChunksData [cIndex].hasCheckpoint = false;
			_levelChunksData [cIndex].estimatedAdditionalTime = 0;
			_levelChunksData [cIndex].totalFrozenPowerUp = 0;
			_levelChunksData [cIndex].totalMagnetPowerUp = 0;
			_levelChunksData [cIndex].totalDoubleCoinPowerUp = 0;
			_levelChunksData [cIndex].totalPowerUps = 0;

			bool containsBoxes = false;
			bool containsIslands = false; 
			bool containsBonusRing = false; 
			bool containsRampsOrPlatform = false; 
			bool containsWaterPlatform = false; 
			bool containsRedColors = false;
			bool containsUppIsland = false;
			int totalGameElementsInChunk = 0;
			for (int gIndex = 0; gIndex < _levelChunksData[cIndex].gameElements.Count; gIndex++) {

				GameElementData data = (GameElementData) _levelChunksData[cIndex].gameElements [gIndex];


				// Paths containing Iron are left out of the box tally.
				if (!data.prefabPath.Contains ("Iron")) {
					if (data.prefabPath.Contains ("Box_OnOther_Default") || data.prefabPath.Contains ("Box_OnWater_Default")) {
						containsBoxes = true;
						totalBoxes++;
					}
				}

				if (data.prefabPath.Contains ("Island_Tall_Default")) {
					containsUppIsland = true;
					totalIslandsUpp++;
				}

				if (data.prefabPath.Contains ("Island_Short_Default")) {
					containsIslands = true;
					totalIslandsSubmerg++;
				}

				if (data.prefabPath.Contains ("BonusRing")) {
					containsBonusRing = true;
					totalBonusRings++;
				}

				if (data.prefabPath.Contains ("Ramp")) {
					containsRampsOrPlatform = true;
					totalRampsAndPlatforms++;
				}

				if (data.prefabPath.Contains ("Platform_OnWater_Default")) {
					containsWaterPlatform = true;
					totalWaterPlatforms++;
				}

				// Any path containing Platform matches, so a Platform_OnWater_Default element
				// counts here as well as in the water-platform tally.
				if (data.prefabPath.Contains ("Platform")) {
					containsRedColors = true;
					totalRedColors++;
				}


				if (data.prefabPath.Contains ("Checkpoint")) {
					// Keeps the smallest x, so checkpoints at x 14 then 6 leave 6 whatever their
					// order; the field is rewritten on each checkpoint element.
					if (data.position.x < distanceToReachCheckpoint) {
						distanceToReachCheckpoint = data.position.x;
					}
					_levelChunksData [cIndex].hasCheckpoint = true;
					_levelChunksData [cIndex].distanceToReachCheckpoint = distanceToReachCheckpoint;
				}

				// Extra time is 3 per bonus ring, 1 per ramp and 10 per frozen clock; 2 rings, 1
				// ramp and 1 clock give 17.
				if (data.prefabPath.Contains ("BonusRing")) {
					_levelChunksData [cIndex].estimatedAdditionalTime += 3;
				}

				if (data.prefabPath.Contains ("Ramp")) {
					_levelChunksData [cIndex].estimatedAdditionalTime += 1;
				}

				if (data.prefabPath.Contains ("PowerUp_FrozenClock")) {
					_levelChunksData [cIndex].estimatedAdditionalTime += 10;
					_levelChunksData [cIndex].totalFrozenPowerUp += 1;
					_levelChunksData [cIndex].totalPowerUps += 1;
				}

				// Magnets and double coins add to the power-up counts but add no time.
				if (data.prefabPath.Contains ("PowerUp_Magnet")) {
					_levelChunksData [cIndex].totalMagnetPowerUp += 1;
					_levelChunksData [cIndex].totalPowerUps += 1;
				}

				if (data.prefabPath.Contains ("PowerUp_DoubleCoins")) {
					_levelChunksData [cIndex].totalDoubleCoinPowerUp += 1;
					_levelChunksData [cIndex].totalPowerUps += 1;
				}
				totalGameElements++;

				totalGameElementsInChunk++;
			}
			if (distanceToReachCheckpoint == float.MaxValue) {
				// -1 marks no checkpoint; GetCheckpointChunks tests hasCheckpoint before reading
				// this value.
				_levelChunksData [cIndex].distanceToReachCheckpoint = -1;
			}

			// The width UpdateConstraintState subtracts from the checkpoint budget; for example,
			// margins at x 3 and 15 give 12.
			_levelChunksData [cIndex].estimatedDistanceToCross = _levelChunksData [cIndex].rightMargin.x - _levelChunksData [cIndex].leftMargin.x;
			maxDistanceCrossChunk += _levelChunksData [cIndex].rightMargin.x - _levelChunksData [cIndex].leftMargin.x;

			if (_levelChunksData [cIndex].hasCheckpoint) {
				maxDistanceToReachCheckpoint += _levelChunksData [cIndex].distanceToReachCheckpoint;
				totalCheckpoints++;
			}

			int countCurrentDifficulty = _levelChunksData [cIndex].difficultyLevel;
			int countWithPowerUp = _levelChunksData [cIndex].totalPowerUps > 0 ? 1 : 0;
			int countWithMagnet = _levelChunksData [cIndex].totalMagnetPowerUp > 0 ? 1 : 0;
			totalChunkWithPowerUpCount += countWithPowerUp;
			// All three dictionaries gain a key together, so this test on one stands for all.
			if (chunksPerLevelDifficulty.ContainsKey (countCurrentDifficulty)) {
				chunksPerLevelDifficultyWithMagnet [countCurrentDifficulty] += countWithMagnet;
				chunksPerLevelDifficultyWithPowerUp [countCurrentDifficulty] += countWithPowerUp;
				chunksPerLevelDifficulty [countCurrentDifficulty]++;
			} else {
				chunksPerLevelDifficultyWithMagnet [countCurrentDifficulty] = countWithMagnet;
				chunksPerLevelDifficultyWithPowerUp [countCurrentDifficulty] = countWithPowerUp;
				chunksPerLevelDifficulty [countCurrentDifficulty] = 1;
			}

			if (containsBoxes) {
				issueWithBoxes++;
			}

			if (containsIslands) {
				issueWithIslands++;
			}

			if (containsBonusRing) {
				issueWithBonusRings++;
			}

			if (containsRampsOrPlatform) {
				issueWithRampsAndPlatforms++;
			}

			if (containsWaterPlatform) {
				issueWithWaterPlatform++;
			}

			if (containsRedColors) {
				issueWithRedColores++;
			}

			if (containsUppIsland) {
				issueWithUppIslands++;
			}
			// Largest number of elements seen in a single chunk.
			if (totalGameElementsInChunk > maxGameElements) {
				maxGameElements = totalGameElementsInChunk;
			}

		}

		for (int i = 0; i < 10; i++) {
			if (chunksPerLevelDifficulty.ContainsKey (i)) {
				continue;
			}
		}

		for (int i = 0; i < 10; i++) {
			if (chunksPerLevelDifficultyWithPowerUp.ContainsKey (i)) {
				continue;
			}
		}
		
		for (int i = 0; i < 10; i++) {
			if (chunksPerLevelDifficultyWithMagnet.ContainsKey (i)) {
				continue;
			}
		}

		// Float division: an empty array or zero checkpoints gives NaN rather than an exception.
		maxDistanceCrossChunk /= _levelChunksData.Length;
		maxDistanceToReachCheckpoint /= totalCheckpoints;
		return _levelChunksData;
	}
}
