/*
 * Declares two data holders: a chunk's name, GUID, edit time, image and data, and a brush button's
 * texture and index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

internal class ChunkThumbnail {
    public String chunkName;
    public String GUID;
    public DateTime lastEdit;
    public Texture2D image;
    public LevelChunkData chunk;
}

internal class BrushButton
{
    private Texture texture;
    private int index;
}
