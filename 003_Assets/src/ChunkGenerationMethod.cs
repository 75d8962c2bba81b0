/*
 * Holds the shared state and serving logic for picking level chunks. The constructor annotates the
 * chunk array and sets a distance budget for reaching the first checkpoint, subclasses pick
 * through SelectChunk, and GetChunk hands out either buffered or live picks. Subclasses that call
 * UpdateConstraintState after each pick keep the histogram, power-up totals, crossed distance and
 * checkpoint budget current, which testCheckpointDistanceConstraint and the heuristics then read.
 * PreGenerated fills the buffer by alternating LateUpdate and GetChunk, so when the buffer is
 * replayed that state already reflects every buffered chunk.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class ChunkGenerationMethod
{
	protected LevelChunkData[] _levelChunksData;

	/// <summary>
	/// Distance still available before a checkpoint chunk must come; lowered by each counted
	/// chunk's width and reset to CHECKPOINT_TIME * PLAYER_SPEED when a checkpoint chunk is
	/// counted.
	/// </summary>
	protected float maxDistanceToReachCheckpoint;
	protected float ESTIMATED_MAX_DISTANCE_TO_REACH_CHECKPOINT;
	protected float PLAYER_SPEED;

	protected float lastChunkStartTime;  


	//Variáveis de escolha do chunk baseado em dificuldade
	protected float generatedCrossDistance;
	/// <summary>
	/// Slack that testCheckpointDistanceConstraint demands beyond a candidate's distance.
	/// </summary>
	protected float MarginToReachCheckpoint = 10;

	protected bool playerAlreadyStartedChunk;

	/// <summary>
	/// Multiplied by PLAYER_SPEED to give distances.
	/// </summary>
	protected float CHECKPOINT_TIME = 15;
	protected float START_TIME = 15;
	protected float currentDifficultyLevel;
	protected GameObject player;
	//variáveis para gerenciar percentage de chunks
	protected int[] chunkHistogram;
	/// <summary>
	/// Chunks counted by UpdateConstraintState; the denominator of the novelty and power-up
	/// factors.
	/// </summary>
	protected int totalChunks = 0;
	/// <summary>
	/// -1 until a magnet or double-coin chunk is counted, then the value of totalChunks right after
	/// that chunk.
	/// </summary>
	protected int lastChunkwithPowerUp = -1;
	protected int totalPowerUps = 0;
	protected int totalFrozenPowerUps = 0;
	protected int totalMagnetPowerUps = 0;
	protected int totalDoubleCoinPowerUps = 0;

	protected int maxPregeneratedSize = 200;
	/// <summary>
	/// Allocated only by PreGenerated with a positive size.
	/// </summary>
	protected LevelChunkData[] pregeneratedData; 
	/// <summary>
	/// Read cursor into pregeneratedData; while it is not below maxPregeneratedSize, GetChunk
	/// selects live.
	/// </summary>
	protected int currentPregeneratedElement;

	protected abstract LevelChunkData SelectChunk ();

	public ChunkGenerationMethod (LevelChunkData[] levelChunksData, int pregeneratedSize = 200)
	{
		// AnalyzeMetadata writes its annotations into the given array and returns that same array.
		_levelChunksData = LevelChunksAnalyzer.AnalyzeMetadata (levelChunksData);
	
		// Parallel to _levelChunksData: a chunk's count lives at its index in that array.
		chunkHistogram = new int[_levelChunksData.Length];
		
		lastChunkStartTime = Time.time;
		player = GameManager.Instance.GetPlayer ();

		//START_TIME é tempo máximo para cruzar o primeiro checkpoint
		if (GameManager.IsOnTutorial) {
			START_TIME = 10;
		} else {
			START_TIME = 15;
		}

		PLAYER_SPEED = 4.0f;
		// 15 * 4 = 60 with the defaults.
		ESTIMATED_MAX_DISTANCE_TO_REACH_CHECKPOINT = CHECKPOINT_TIME * PLAYER_SPEED;
		maxDistanceToReachCheckpoint = START_TIME * PLAYER_SPEED;
		// Example: with START_TIME 15, the first budget is 60 minus the world width between
		// viewport x 0.2 and 1.5 of the main camera.
		maxDistanceToReachCheckpoint -= (Camera.main.ViewportToWorldPoint (new Vector3 (1.5f, 0, 0)).x - Camera.main.ViewportToWorldPoint (new Vector3 (0.2f, 0, 0)).x); //atraso entre o player e o cenário 

		this.maxPregeneratedSize = pregeneratedSize;
		// Equal to the size, so GetChunk selects live until PreGenerated rewinds the cursor.
		this.currentPregeneratedElement = maxPregeneratedSize;
	}
	/// <summary>
	/// While filling, the cursor still equals the size, so each GetChunk reaches SelectChunk.
	/// LateUpdate runs first so subclasses can derive difficulty from the distance counted so far.
	/// With size 0 no buffer exists, and the reset cursor still fails the 0 &lt; 0 test, so picks
	/// stay live.
	/// </summary>
	public void PreGenerated ()
	{
		if (maxPregeneratedSize > 0) {
			pregeneratedData = new LevelChunkData[maxPregeneratedSize];

			for (int i = 0; i < maxPregeneratedSize; i++) {
				LateUpdate ();
				pregeneratedData [i] = GetChunk ();
			}
		}
		currentPregeneratedElement = 0;
	}
	public virtual LevelChunkData GetChunk ()
	{
		// Replayed chunks are not counted again; counters stay where pregeneration left them.
		if (currentPregeneratedElement < maxPregeneratedSize) {
			LevelChunkData val = pregeneratedData [currentPregeneratedElement];
			currentPregeneratedElement++;
			return val;
		} else {
			return SelectChunk ();
		}
	}

	public virtual void LateUpdate ()
	{
		
	}

	protected virtual LevelChunkData[] GetChunksWithoutCheckpoint ()
	{
		List<LevelChunkData> result = new List<LevelChunkData> ();
		
		foreach (LevelChunkData levelChunkData in _levelChunksData) {
			if (!levelChunkData.hasCheckpoint) {
				result.Add (levelChunkData);
			}
		} 
		
		return result.ToArray ();
	}
	protected LevelChunkData[] GetCheckpointChunks ()
	{
		List<LevelChunkData> result = new List<LevelChunkData> ();
		
		foreach (LevelChunkData levelChunkData in _levelChunksData) {
			// Only checkpoint chunks whose checkpoint x is under 2.0; used as the fallback when no
			// other candidate scores.
			if (levelChunkData.hasCheckpoint && levelChunkData.distanceToReachCheckpoint < 2.0f) {
				result.Add (levelChunkData);
			} 
		} 
		
		return result.ToArray ();
	}

	#region Funções para manter o estado do estado atual do jogo com relação a próxima geração de Chunk

	protected void UpdateConstraintState (LevelChunkData data)
	{
		if (data == null) {
			return;
		}
		
		//passing by a new chunk, we need to update our parameters
		int index = System.Array.IndexOf (_levelChunksData, data);
		if (index >= 0 && index < chunkHistogram.Length) {
			chunkHistogram [index]++;
		}
		totalChunks++;

		maxDistanceToReachCheckpoint -= data.estimatedDistanceToCross;

		generatedCrossDistance += data.estimatedDistanceToCross;		

		// Checked after the subtraction, so a checkpoint chunk leaves the budget at exactly 60
		// with default settings.
		if (data.hasCheckpoint) {
			maxDistanceToReachCheckpoint = CHECKPOINT_TIME * PLAYER_SPEED;
		}

		// Frozen clocks do not move lastChunkwithPowerUp.
		if (data.totalMagnetPowerUp > 0 || data.totalDoubleCoinPowerUp > 0) {
			lastChunkwithPowerUp = totalChunks;
		}

		totalPowerUps += data.totalPowerUps;
		totalFrozenPowerUps += data.totalFrozenPowerUp;
		totalMagnetPowerUps += data.totalMagnetPowerUp;
		totalDoubleCoinPowerUps += data.totalDoubleCoinPowerUp;
	}

	protected bool testCheckpointDistanceConstraint (LevelChunkData data)
	{
		// Example: budget 48; a plain chunk 12 wide leaves 36 > 10 and passes, while one 40 wide
		// leaves 8 and fails. A checkpoint chunk is measured only up to its checkpoint.
		float margin = 0;
		if (data.hasCheckpoint) {
			margin = maxDistanceToReachCheckpoint - data.distanceToReachCheckpoint;
		} else {
			margin = maxDistanceToReachCheckpoint - data.estimatedDistanceToCross;
		}

		return margin > MarginToReachCheckpoint;
	}

	/// <summary>
	/// Rewinds the buffer so replay starts from its first chunk; the histogram, totals and
	/// checkpoint budget are kept.
	/// </summary>
	public void ResetDifficulty ()
	{
		currentDifficultyLevel = 0;
		generatedCrossDistance = 0;
		currentPregeneratedElement = 0;
	}
	#endregion
}
