/*
 * Narrows the heuristic selection to one difficulty tier plus tier 0, and raises that tier as
 * generated distance grows. LateUpdate, which PreGenerated calls before every pick, turns
 * generatedCrossDistance into currentDifficultyLevel in 0..1 and shrinks the required checkpoint
 * slack. GetChunksWithoutCheckpoint then reads that level through GetCurrentDifficulty.
 * GetChunkHeuristic reweights tier-0 chunks by how recently a magnet or double-coin chunk was
 * counted.
 */
using UnityEngine;
public class ChunkGenerationByDifficulty : HeuristicRandomChunkGeneration
{
	const int MAX_DIFFICULTY = 9;
	const int MIN_DIFFICULTY = 1;
	protected const float MIN_MARGIN_TO_REACH_CHECKPOINT = 2.0f;
	protected const float MAX_MARGIN_TO_REACH_CHECKPOINT = 8;

	protected float difficultyVelocity = 0.25f;
	protected float[] difficultProbability = new float[]{1, 1, 1, 1, 1, 1, 1, 1, 1, 1};

	protected int minChunkInterval = 1;
	protected int maxChunkInterval = 1;

	/// <summary>
	/// Distance divisor: with 210 the level reaches 1 once generatedCrossDistance hits 210 * 4 =
	/// 840.
	/// </summary>
	protected float desiredPlayTime = 210;
	
	public ChunkGenerationByDifficulty(LevelChunkData[] levelChunksData) : base(levelChunksData){
		
	}
	protected override LevelChunkData[] GetChunksWithoutCheckpoint ()
	{
		ShowDifficulty ();
		LevelChunkData[] chunks = base.GetChunksWithoutCheckpoint ();
		int currentDifficulty = GetCurrentDifficulty ();

		System.Collections.Generic.List<LevelChunkData> result = new System.Collections.Generic.List<LevelChunkData> ();
		result.AddRange (chunks.getChunksByDifficulty (currentDifficulty));
		// Tier 0 is added at every difficulty; these are the chunks GetChunkHeuristic rescales.
		result.AddRange (chunks.getChunksByDifficulty (0));

		return result.ToArray ();
	}

	protected override float GetChunkHeuristic (LevelChunkData data)
	{
		float score = base.GetChunkHeuristic (data);
		
		// Skips the -1 constraint failure. Example: lastChunkwithPowerUp 5 and totalChunks 5 give
		// minDistance 0 and a multiplier of 3 + 2 = 5; totalChunks 6 gives 4; totalChunks 7 or
		// more gives 0.01, nearly removing tier-0 chunks until another power-up chunk is counted.
		if (score != -1 && data.difficultyLevel == 0) {
			float minDistance = totalChunks - lastChunkwithPowerUp;
			float minDistanceBetweenPowerUps = 2;
			float distanceToMinDistance = minDistanceBetweenPowerUps - minDistance;

			score *= distanceToMinDistance > 0 ? (3.0f + 1.0f * distanceToMinDistance) : 0.01f;
		} 

		return score;
	}
	protected virtual int GetCurrentDifficulty ()
	{
		// Maps 0..1 to 1..9 with truncation: level 0.5 gives (int)(1 + 8 * 0.5) = 5, level 0.99
		// gives 8, and only 1.0 gives 9.
		int currentDifficulty = (int)(MIN_DIFFICULTY + (MAX_DIFFICULTY - MIN_DIFFICULTY) * currentDifficultyLevel);
		currentDifficulty = Mathf.Clamp (currentDifficulty, MIN_DIFFICULTY, MAX_DIFFICULTY);
		return currentDifficulty;
	}
	public override void LateUpdate ()
	{
		// The player can be missing at construction; until it is found, the level and margin keep
		// their previous values.
		if (player == null) {
			player = GameManager.Instance.GetPlayer ();
		}	
		
		if (player == null) {
			return;
		}
		
		float distanceFromStartLine = generatedCrossDistance;
		
		float mult = 1.0f / (desiredPlayTime * 4); 
		
		currentDifficultyLevel = mult * distanceFromStartLine;
		currentDifficultyLevel = Mathf.Clamp (currentDifficultyLevel, 0, 1);

		// Slack goes from 8 at level 0 down to 2 at level 1; at 0.5 it is 2 + 6 * 0.5 = 5.
		MarginToReachCheckpoint = MIN_MARGIN_TO_REACH_CHECKPOINT + (MAX_MARGIN_TO_REACH_CHECKPOINT - MIN_MARGIN_TO_REACH_CHECKPOINT) * (1.0f - currentDifficultyLevel);
	}

	public void ShowDifficulty ()
	{
	}
}
