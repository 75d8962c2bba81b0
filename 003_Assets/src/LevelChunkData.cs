/*
 * Holds one level chunk. LevelChunkLoader fills the metadata, the margins (as Vector3.right times
 * the parsed value, so only x is set) and gameElements, an ArrayList of GameElementData.
 */
using System;
using System.Collections;
using UnityEngine;

public class LevelChunkData
{
    // Level Metadata
    public string guid;
    public string name;
    public string originalAuthor;
    public string lastAuthor;
    public DateTime creationDate;
    public DateTime lastEditDate;
    public int difficultyLevel;
    public bool hasWowMoment;
    public bool hasCheckpoint;

    // Level Metrics
    public float distanceToReachCheckpoint;
    public float estimatedDistanceToCross;
    public float estimatedAdditionalTime;
    public int totalFrozenPowerUp;
    public int totalMagnetPowerUp;
    public int totalDoubleCoinPowerUp;
    public int totalPowerUps;

    // Scene Margins
    public Vector3 leftMargin;
    public Vector3 rightMargin;
    
    // Scene Objects
    public ArrayList gameElements;
}
