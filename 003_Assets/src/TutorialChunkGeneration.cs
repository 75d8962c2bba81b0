/*
 * Returns the first analyzed chunk on every call, with no pregeneration buffer and no counter
 * updates.
 */
using UnityEngine;

public class TutorialChunkGeneration : ChunkGenerationMethod
{
	public TutorialChunkGeneration (LevelChunkData[] levelChunksData) : base(levelChunksData, 0)
	{
	}
	protected override LevelChunkData SelectChunk ()
	{
		return _levelChunksData [0];
    }
}
