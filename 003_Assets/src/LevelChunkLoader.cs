/*
 * Parses a level chunk from XML text into LevelChunkData and places its elements in the scene,
 * either as new prefab instances or from the element pool. The reader only moves forward, so
 * metadata, margins and the object list are read in that order. Each value is found by element
 * name, then read from attributes taken by position rather than by name. Parsing errors are not
 * caught and throw out of LoadLevelChunk. All members are static.
 */
using System.Xml;
using System.Xml.Serialization;
using System;
using System.IO;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class LevelChunkLoader
{
	public LevelChunkLoader ()
	{
	}

	//=====================================
    // [Load from String]
    //=====================================
    public static LevelChunkData LoadLevelChunk( String fileContent )
    {
        // Both overloads perform the same three reads; this one takes the XML as a string, and the
        // other takes the text of a TextAsset.
        LevelChunkData levelChunkData = new LevelChunkData();
        using (XmlReader reader = XmlReader.Create(new StringReader( fileContent )))
        {
            // Order matters because each step continues where the previous one stopped, so the XML
            // must list the metadata before Margins and Margins before Objects.
            ReadMetadata(ref levelChunkData, reader);
            ReadMargins(ref levelChunkData, reader);
            ReadListOfObjects(ref levelChunkData, reader);
        }

        return levelChunkData;
    }

    //=====================================
    // [Load from Asset]
    //=====================================
    public static LevelChunkData LoadLevelChunk( TextAsset file )
    {
        LevelChunkData levelChunkData = new LevelChunkData();
        using (XmlReader reader = XmlReader.Create(new StringReader( file.text )))
        {
            ReadMetadata(ref levelChunkData, reader);
            ReadMargins(ref levelChunkData, reader);
            ReadListOfObjects(ref levelChunkData, reader);
        }

        return levelChunkData;
    }


    //=====================================
    // [Read Margins]
    //=====================================
    private static void ReadMargins(ref LevelChunkData levelChunkData, XmlReader reader)
    {
        // The first attribute of Margins is the left margin and the second is the right; a value
        // of "2.5" becomes (2.5, 0, 0). Invariant culture keeps the dot as the decimal separator
        // in any locale.
        reader.ReadToFollowing("Margins");
        reader.MoveToNextAttribute();
        levelChunkData.leftMargin = Vector3.right * float.Parse(reader.Value, CultureInfo.InvariantCulture);
        reader.MoveToNextAttribute();
        levelChunkData.rightMargin = Vector3.right * float.Parse(reader.Value, CultureInfo.InvariantCulture);
    }
    
    //=====================================
    // [Read List of Objects]
    //=====================================
    public static void ReadListOfObjects(ref LevelChunkData levelChunkData, XmlReader reader)
    {
        // After Objects, every remaining GameObject element in the document is read, not only
        // those nested inside it.
        reader.ReadToFollowing("Objects");
        levelChunkData.gameElements = new ArrayList();
        while (reader.Read())
        {
            if( reader.NodeType == XmlNodeType.Element && reader.Name == "GameObject" )
            {
                GameElementData gameElementData = new GameElementData();
                // Convert.ToInt32 gives 0 when the Layer attribute is absent, and a missing
                // prefabPath stays null.
                gameElementData.layer = Convert.ToInt32( reader.GetAttribute("Layer") );
                
                gameElementData.prefabPath = reader.GetAttribute("prefabPath");
                
                // Each GameObject must be followed by Position, Rotation and Scale in that order,
                // each with x, y and z as its first three attributes, because ReadToFollowing
                // searches forward for the next match.
                reader.ReadToFollowing("Position");
                reader.MoveToNextAttribute();
                Vector3 position = Vector3.zero;
                position.x = float.Parse( reader.Value, CultureInfo.InvariantCulture );
                reader.MoveToNextAttribute();                                              
                position.y = float.Parse( reader.Value, CultureInfo.InvariantCulture );
                reader.MoveToNextAttribute();                                              
                position.z = float.Parse( reader.Value, CultureInfo.InvariantCulture );
                gameElementData.position = position;
                
                reader.ReadToFollowing("Rotation");
                reader.MoveToNextAttribute();
                Vector3 rotation = Vector3.zero;
                rotation.x = float.Parse( reader.Value, CultureInfo.InvariantCulture );
                reader.MoveToNextAttribute();
                rotation.y = float.Parse( reader.Value, CultureInfo.InvariantCulture );
                reader.MoveToNextAttribute();
                rotation.z = float.Parse( reader.Value, CultureInfo.InvariantCulture );
                gameElementData.eulerAngles = rotation;

                reader.ReadToFollowing("Scale");
                reader.MoveToNextAttribute();
                Vector3 scale = Vector3.zero;
                scale.x = float.Parse( reader.Value, CultureInfo.InvariantCulture );
                reader.MoveToNextAttribute();
                scale.y = float.Parse( reader.Value, CultureInfo.InvariantCulture );
                reader.MoveToNextAttribute();
                scale.z = float.Parse( reader.Value, CultureInfo.InvariantCulture );
                gameElementData.scale = scale;

                // The outer Read continues after the Scale element, so the next GameObject is
                // found on a later pass.
                levelChunkData.gameElements.Add( gameElementData );
            }
        }
    }

    //=====================================
    // [Read Metadata]
    //=====================================
    private static void ReadMetadata(ref LevelChunkData levelChunkData, XmlReader reader)
    {
        // Read guid
        reader.ReadToFollowing("GUID");
        // ReadElementContentAsString reads the text and moves past the end tag, so the next
        // ReadToFollowing starts after this element.
        levelChunkData.guid = reader.ReadElementContentAsString();

        // Read name
        reader.ReadToFollowing("Name");
        levelChunkData.name = reader.ReadElementContentAsString();

        // Read creation date
        reader.ReadToFollowing("DateOfCreation");
        // Date attributes are taken by position as year, month and day. int.Parse here uses the
        // current culture, and an impossible date such as month 13 makes the DateTime constructor
        // throw.
        reader.MoveToNextAttribute();
        int year = int.Parse( reader.Value );
        reader.MoveToNextAttribute();
        int month = int.Parse( reader.Value );
        reader.MoveToNextAttribute();
        int day = int.Parse( reader.Value );
        DateTime date = new DateTime( year, month, day );
        levelChunkData.creationDate = date;

        // Read last edit date
        reader.ReadToFollowing("DateOfLastEdit");
        reader.MoveToNextAttribute();
        year = int.Parse( reader.Value );
        reader.MoveToNextAttribute();
        month = int.Parse( reader.Value );
        reader.MoveToNextAttribute();
        day = int.Parse( reader.Value );
        date = new DateTime( year, month, day );
        levelChunkData.lastEditDate = date;

        // Read original author
        reader.ReadToFollowing("OriginalAuthor");
        levelChunkData.originalAuthor = reader.ReadElementContentAsString();

        // Read last author
        reader.ReadToFollowing("LastAuthor");
        levelChunkData.lastAuthor = reader.ReadElementContentAsString();

        // Read difficulty level
        reader.ReadToFollowing("DifficultyLevel");
        levelChunkData.difficultyLevel = reader.ReadElementContentAsInt();

        // Has Wow Moment
        reader.ReadToFollowing("HasWowMoment");
        // XML boolean parsing accepts true, false, 1 and 0.
        levelChunkData.hasWowMoment = reader.ReadElementContentAsBoolean();

        // Has Checkpoint
        reader.ReadToFollowing("HasTimeExtender");
        // The HasTimeExtender element is what fills hasCheckpoint.
        levelChunkData.hasCheckpoint = reader.ReadElementContentAsBoolean();
    }

    
    //=====================================
    // [Instantiate Elements]
    //=====================================
    public static void InstantiateElements( ArrayList gameElementsData, Transform container )
    {
        // Every entry must be a GameElementData, or the cast throws.
        for (int i = 0; i < gameElementsData.Count; ++i)
        {
            InstantiateElement( (GameElementData)gameElementsData[i], container ); 
        }
    }
    public static GameObject InstantiateElement( GameElementData gameElementData, Transform container )
    {
        // The prefab is loaded from Resources by the path stored in the data.
        GameObject elementObject = SelveFenUtils.InstantiatePrefab( Resources.Load(gameElementData.prefabPath) as GameObject, Vector3.zero, null );
        elementObject.transform.parent = container;
        // Setting localPosition after parenting makes the stored position relative to the
        // container.
        elementObject.transform.localPosition = gameElementData.position;
        return elementObject;
    }
    
    //=====================================
    // [Get Elements From Pool]
    //=====================================
    public static void GetElementsFromPool( ArrayList gameElementsData, Transform container )
    {
        for (int i = 0; i < gameElementsData.Count; ++i)
        {
            GetElementFromPool( (GameElementData)gameElementsData[i], container );
        }
    }
    public static GameObject GetElementFromPool( GameElementData gameElementData, Transform container )
    {
        // The pool is keyed by the last path segment, so "a/b/Name" gives "Name"; a path with no
        // '/' is used whole.
        string[] splitedPrefabPath = gameElementData.prefabPath.Split('/');
        GameObject elementObject = GameElementsPoolManager.Instance.GetObjectOfPrefabType( splitedPrefabPath[splitedPrefabPath.Length-1], container, gameElementData.position );
        // The pool may return null. Only non-null objects that carry a PowerUpBaseController are
        // reported to SelveFenAnalytics.
        if (elementObject != null && elementObject.GetComponent<PowerUpBaseController>() != null) SelveFenAnalytics.Instance.OnPowerUpCreated();

        return elementObject;
    }
}
