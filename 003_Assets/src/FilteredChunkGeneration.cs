/*
 * Picks uniformly, with no pregeneration, among chunks whose name and guid contain fixed
 * substrings, and never calls UpdateConstraintState. If nothing matches, GetRandom on the empty
 * list returns a new blank LevelChunkData.
 */
using UnityEngine;

public class FilteredChunkGeneration : ChunkGenerationMethod
{
	private System.Collections.Generic.List<LevelChunkData> chunks;

	public FilteredChunkGeneration (LevelChunkData[] levelChunksData) : base(levelChunksData, 0)
	{
		chunks = new System.Collections.Generic.List<LevelChunkData> ();	
		for (int i = 0; i < _levelChunksData.Length; i++) {
			if (_levelChunksData [i].name.Contains ("MbxPltRmpBstCn") && _levelChunksData [i].guid.Contains("688cc4e0-d0ce-4239-8813-678cae3b1ec3")) {
				chunks.Add (_levelChunksData[i]);
			}
		}
	}

	protected override LevelChunkData SelectChunk ()
	{
		return chunks.GetRandom ();
	}

}
