/*
 * Holds a level chunk's name and identifier strings plus its margin transforms.
 */
using UnityEngine;

public class LevelChunkController : MonoBehaviour {
    public string chunkName;
    public string chunkGUID;
    public Transform LeftMargin { get; set; }
    public Transform RightMargin { get; set; }
}
