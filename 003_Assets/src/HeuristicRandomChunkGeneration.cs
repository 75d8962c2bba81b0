/*
 * Scores random candidates and keeps the best. SelectChunk draws 60 times with replacement from
 * the non-checkpoint pool and scores each with GetChunkHeuristic. That score is -1 when the
 * checkpoint budget would be broken, and otherwise blends novelty with power-up balance. If
 * nothing scores above 0, a checkpoint chunk is drawn; the pick is then counted through
 * UpdateConstraintState so later scores see it, and 200 picks are buffered.
 */
using System;
using UnityEngine;

public class HeuristicRandomChunkGeneration : ChunkGenerationMethod
{
	protected float powerUpsWeight = 25;
	protected float noveltyWeight = 75;

	protected float desiredPowerUpsProbability = 0.1f;
	protected float desiredMagnetPowerUpsProbability = 0.08f;
	protected float desiredFrozenPowerUpsProbability = 0.01f;
	protected float desiredDoubleCoinsPowerUpsProbability = 0.01f;
	
	public HeuristicRandomChunkGeneration (LevelChunkData[] levelChunksData) : base(levelChunksData, 200)
	{
		
	}
	protected override LevelChunkData SelectChunk ()
	{
		LevelChunkData chunk = null;

		float chunkHeuristic = 0;
		float maxChunkHeuristic = float.MinValue;
		LevelChunkData maxChunk = null;
			
		LevelChunkData[] chunks = GetChunksWithoutCheckpoint ();
		int max = 60;
		for (int i = 0; i < max; i++) {
			chunk = chunks.GetRandom ();
			chunkHeuristic = GetChunkHeuristic (chunk);

			// Scores of 0 or below are never taken, so -1 failures fall through to the checkpoint
			// fallback.
			if (chunkHeuristic > 0 && chunkHeuristic > maxChunkHeuristic) {
				maxChunkHeuristic = chunkHeuristic;
				maxChunk = chunk;
			}
		}
		chunk = maxChunk;

		if (chunk == null) {
			chunk = GetCheckpointChunks ().GetRandom ();
		}

		UpdateConstraintState (chunk);
		return chunk;
	}
		protected virtual float GetChunkHeuristic (LevelChunkData data)
		{
			float chunkHeuristic = 0;
			bool constraintTime = testCheckpointDistanceConstraint (data);	
			
			if (constraintTime) {
				// Novelty dominates: an unseen chunk adds 75, while the power-up term is a small
				// correction scaled by 25.
				chunkHeuristic = noveltyWeight * GetChunkNoveltyFactor (data)
            					+ powerUpsWeight * GetChunkPowerUpFactor (data);
			} else {
				chunkHeuristic = -1;
			}
			
			return chunkHeuristic;
		}
		protected float GetChunkNoveltyFactor (LevelChunkData data)
		{
			if (totalChunks == 0) {
				return 1;
			}

			// Share of counted chunks that were this one: picked 3 times out of 12 gives 1 - 0.25
			// = 0.75.
			return 1 - (chunkHistogram [Array.IndexOf (_levelChunksData, data)] * 1.0f / (totalChunks));
		}
		protected float GetChunkPowerUpFactor (LevelChunkData data)
		{
			if (totalChunks == 0) {
				return 0;
			}

			if (data.totalPowerUps == 0) {
				return 0;
			}

			float score = 0;
			// Each term is a target rate minus the rate this chunk would create, dividing by
			// totalChunks rather than totalChunks + 1. Example: 10 chunks, no power-ups yet, and a
			// candidate with one magnet give 0 + 0.0033 - 0.0066 + 0.0033 = 0.
			score += 0.01f * (desiredPowerUpsProbability - ((totalPowerUps + data.totalPowerUps) * 1.0f / totalChunks));
			score += 0.33f * (desiredFrozenPowerUpsProbability - ((totalFrozenPowerUps + data.totalFrozenPowerUp) * 1.0f / totalChunks));
			score += 0.33f * (desiredMagnetPowerUpsProbability - ((totalMagnetPowerUps + data.totalMagnetPowerUp) * 1.0f / totalChunks));
			score += 0.33f * (desiredDoubleCoinsPowerUpsProbability - ((totalDoubleCoinPowerUps + data.totalDoubleCoinPowerUp) * 1.0f / totalChunks));
            return score;
		}
}
