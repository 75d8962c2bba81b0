/// <summary>
/// Picks uniformly from every analyzed chunk, checkpoint chunks included, buffers 200 picks and
/// does not update the shared counters.
/// </summary>
public class RandomChunkGeneration : ChunkGenerationMethod
{
	public RandomChunkGeneration (LevelChunkData[] levelChunksData) : base(levelChunksData, 200)
	{
	}
	protected override LevelChunkData SelectChunk ()
	{
		return _levelChunksData.GetRandom ();
	}
}
