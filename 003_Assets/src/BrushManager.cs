using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// The level editor's saved brushes: each "brush_*.xml" under LevelEditorData/Brushes (written by
/// XMLGenerator.GenerateBrushXML) with the ".png" thumbnail beside it. The list is read on first
/// use and again on every FeedBrushList.
/// </summary>
public static class BrushManager
{
	private static List<Brush> _brushList;

	public static List<Brush> BrushList
	{
		get
		{
			if (_brushList == null)
			{
				FeedBrushList();
			}
			return _brushList;
		}
	}

	public static void FeedBrushList()
	{
		_brushList = new List<Brush>();

		string[] files = LevelEditorManager.GetBrushFiles();
		if (files == null)
		{
			return;
		}

		foreach (string file in files)
		{
			if (!file.EndsWith(".xml"))
			{
				continue;
			}

			// A brush file is the Objects part of a chunk file, so the chunk loader reads it.
			LevelChunkData data = new LevelChunkData();
			using (XmlReader reader = XmlReader.Create(new StringReader(File.ReadAllText(file))))
			{
				LevelChunkLoader.ReadListOfObjects(ref data, reader);
			}

			Brush brush = new Brush();
			brush.elementDataList = new List<GameElementData>();
			foreach (GameElementData elementData in data.gameElements)
			{
				brush.elementDataList.Add(elementData);
			}

			brush.thumb = new Texture2D(100, 100);
			string thumbFile = file.Remove(file.Length - 4) + ".png";
			if (File.Exists(thumbFile))
			{
				brush.thumb.LoadImage(File.ReadAllBytes(thumbFile));
				TextureScale.Bilinear(brush.thumb, 100, 100);
			}

			_brushList.Add(brush);
		}
	}
}
