/// <summary>
/// Plays the given chunks in their order, starting over after the last, as the level editor's
/// playlist is played.
/// </summary>
public class ChunkGenerationFromPlaylist : ChunkGenerationMethod
{
	private int _nextChunk;

	public ChunkGenerationFromPlaylist (LevelChunkData[] levelChunksData) : base(levelChunksData, 0)
	{
	}

	protected override LevelChunkData SelectChunk ()
	{
		LevelChunkData data = _levelChunksData [_nextChunk];
		_nextChunk = (_nextChunk + 1) % _levelChunksData.Length;
		return data;
	}
}
