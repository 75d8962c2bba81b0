/*
 * Random pick helpers that return a new blank LevelChunkData for an empty collection instead of
 * throwing, plus a filter by difficulty level that keeps input order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class LevelChunksDataExtensions
{
	public static LevelChunkData GetRandom (this List<LevelChunkData> v)
	{ 
		if (v.Count <= 0) {
			return new LevelChunkData ();
		}
		// The int overload of Random.Range excludes the upper bound, so the index stays within
		// 0..Count-1.
		return v [UnityEngine.Random.Range (0, v.Count)];
	}
	public static LevelChunkData GetRandom (this LevelChunkData[] v)
	{
		if (v.Length <= 0) {
			return new LevelChunkData ();
		}
		return v [UnityEngine.Random.Range (0, v.Length)];
	}
	public static LevelChunkData[] getChunksByDifficulty (this LevelChunkData[] data, int difficulty)
	{
		List<LevelChunkData> chunksByDifficulty = new List<LevelChunkData> ();
		for (int i = 0; i < data.Length; i++) {
			if (data [i].difficultyLevel == difficulty) {
				chunksByDifficulty.Add (data [i]);
			}
		}
		return chunksByDifficulty.ToArray ();
	}

}
