/*
 * Writes level-editor chunks and brushes as XML under LevelEditorData. The parameterless
 * GenerateLevelXML reads the editor's layers and the LevelEditorGlobals metadata and also requests
 * a screenshot. The LevelChunkData overload writes the same layout from stored data to a chosen
 * folder, and GenerateBrushXML saves only the objects of tagged layers under a random name. A
 * level holds Meta, MetaWoody, Margins and Objects elements, followed by one GameObject element
 * per object, each with Position, Rotation and Scale given as X, Y and Z attributes.
 */
using UnityEngine;
using System.Xml;
using System.IO;

public static class XMLGenerator
{
	//Creates an XML representing all the elements of a Level. 
	//It also writes the Screenshot of the level in disk
	//returns the name of the chunk generated
	public static string GenerateLevelXML ()
	{
		XmlDocument doc = new XmlDocument();
		XmlElement LevelElement = doc.CreateElement ("Level");
		doc.AppendChild (LevelElement);

		XmlElement MetaElement = doc.CreateElement ("Meta");
		LevelElement.AppendChild (MetaElement);


		XmlElement GUID = doc.CreateElement("GUID");
		// Text fields go in as inner text and dates as Year, Month and Day attributes only, so the
		// time of day is not written.
		GUID.InnerText = LevelEditorGlobals.currentChunkGUID;
		XmlElement NAME = doc.CreateElement("Name");
		NAME.InnerText = LevelEditorGlobals.currentChunkName;
		XmlElement DATE_OF_CREATION = doc.CreateElement("DateOfCreation");
		DATE_OF_CREATION.SetAttribute("Year",LevelEditorGlobals.currentChunkCreated.Year.ToString());
		DATE_OF_CREATION.SetAttribute("Month",LevelEditorGlobals.currentChunkCreated.Month.ToString());
		DATE_OF_CREATION.SetAttribute("Day",LevelEditorGlobals.currentChunkCreated.Day.ToString());
		XmlElement DATE_OF_EDIT = doc.CreateElement("DateOfLastEdit");
		DATE_OF_EDIT.SetAttribute("Year",LevelEditorGlobals.currentChunkLastEdited.Year.ToString());
		DATE_OF_EDIT.SetAttribute("Month",LevelEditorGlobals.currentChunkLastEdited.Month.ToString());
		DATE_OF_EDIT.SetAttribute("Day",LevelEditorGlobals.currentChunkLastEdited.Day.ToString());
		XmlElement ORIGINAL_AUTHOR = doc.CreateElement("OriginalAuthor");
		ORIGINAL_AUTHOR.InnerText = LevelEditorGlobals.currentChunkOriginalAuthor;
		XmlElement LAST_AUTHOR = doc.CreateElement("LastAuthor");
		LAST_AUTHOR.InnerText = LevelEditorGlobals.currentChunkLastAuthor;

		MetaElement.AppendChild(GUID);
		MetaElement.AppendChild(NAME);
		MetaElement.AppendChild(DATE_OF_CREATION);
		MetaElement.AppendChild(DATE_OF_EDIT);
		MetaElement.AppendChild(ORIGINAL_AUTHOR);
		MetaElement.AppendChild(LAST_AUTHOR);


		XmlElement MetaWoodyElement = doc.CreateElement ("MetaWoody");
		LevelElement.AppendChild (MetaWoodyElement);

		XmlElement DIFFICULTY_LEVEL = doc.CreateElement ("DifficultyLevel");
		DIFFICULTY_LEVEL.InnerText = LevelEditorGlobals.currentChunkDifficulty.ToString ();
		XmlElement HAS_WOW_MOMENT = doc.CreateElement ("HasWowMoment");
		// bool.ToString gives True or False, and lowering turns that into true or false in the
		// file.
		HAS_WOW_MOMENT.InnerText = LevelEditorGlobals.currentChunkWow.ToString ().ToLowerInvariant ();
		XmlElement HAS_TIME_EXTENDER = doc.CreateElement ("HasTimeExtender");
		HAS_TIME_EXTENDER.InnerText = LevelEditorGlobals.currentChunkHasExtender.ToString ().ToLowerInvariant ();

		MetaWoodyElement.AppendChild (DIFFICULTY_LEVEL);
		MetaWoodyElement.AppendChild (HAS_WOW_MOMENT);
		MetaWoodyElement.AppendChild (HAS_TIME_EXTENDER);


		XmlElement LevelMarginsElements = doc.CreateElement ("Margins");
		// Only the x of each margin vector is saved.
		LevelMarginsElements.SetAttribute ("left", LevelEditorGlobals.levelData.leftMargin.x.ToString ());
		LevelMarginsElements.SetAttribute ("right", LevelEditorGlobals.levelData.rightMargin.x.ToString ());
		LevelElement.AppendChild (LevelMarginsElements);


		// The GameObject nodes below are appended to Level and not to this element, so Objects
		// stays empty and readers find the objects as children of Level.
		XmlElement ObjectsElement= doc.CreateElement ("Objects");
		LevelElement.AppendChild (ObjectsElement);


		// The editor's own list, so that a hidden (inactive) layer is saved too.
		GameObject[] allLayers = (GameObject[])LevelEditorManager.Instance.LayersGameObjects.ToArray (typeof(GameObject));
		// Layer numbers count from 1 in the order of the editor's layer list, so the number is a
		// position in that array and not a stored property of the layer.
		int currentLayerNumber = 1;
		// Only direct children of each layer are written; objects nested under them are not saved
		// as separate entries.
		foreach (GameObject g in allLayers) {
			for (int x=0; x<g.transform.childCount; x++) {
				GameObject child = g.transform.GetChild (x).gameObject; 

				XmlElement node = doc.CreateElement ("GameObject");

				LevelElement.AppendChild (node);

				// This renames the scene object too, removing the (Clone) suffix Unity adds to
				// instances; the stripped name, e.g. Palm from Palm(Clone), is saved as
				// prefabPath.
				child.name = child.name.Replace ("(Clone)", string.Empty);
				node.SetAttribute ("prefabPath", child.name);
				// Children of the first layer get 1, of the second 2, and so on; an empty layer
				// still uses up its number.
				node.SetAttribute ("Layer", currentLayerNumber.ToString ());
				XmlElement TransformElem = doc.CreateElement ("Transform");
				node.AppendChild (TransformElem);
				XmlElement positionElement = doc.CreateElement ("Position");
				XmlElement rotationElement = doc.CreateElement ("Rotation");
				XmlElement scaleElement = doc.CreateElement ("Scale");

				TransformElem.AppendChild (positionElement);
				TransformElem.AppendChild (rotationElement);
				TransformElem.AppendChild (scaleElement);

				// Position is in world space, and scale is lossyScale, the world scale including
				// parents.
				positionElement.SetAttribute ("X", child.transform.position.x.ToString ());
				positionElement.SetAttribute ("Y", child.transform.position.y.ToString ());
				positionElement.SetAttribute ("Z", child.transform.position.z.ToString ());

				// These are the x, y and z parts of the rotation quaternion, not Euler angles, and
				// w is not written; the LevelChunkData overload writes eulerAngles under the same
				// names.
				rotationElement.SetAttribute ("X", child.transform.rotation.x.ToString ());
				rotationElement.SetAttribute ("Y", child.transform.rotation.y.ToString ());
				rotationElement.SetAttribute ("Z", child.transform.rotation.z.ToString ());

				scaleElement.SetAttribute ("X", child.transform.lossyScale.x.ToString ());
				scaleElement.SetAttribute ("Y", child.transform.lossyScale.y.ToString ());
				scaleElement.SetAttribute ("Z", child.transform.lossyScale.z.ToString ());
			}
			currentLayerNumber ++;
		}

		// For the name beach and GUID 1234 this gives level_chunk_beach_{1234}, used for both the
		// .png and the .xml.
		string chunkFullName = "level_chunk_" + LevelEditorGlobals.currentChunkName + "_{" + LevelEditorGlobals.currentChunkGUID + "}";

		// The screenshot path is built from the current directory, and the relative XML path below
		// resolves against that same directory, so image and XML sit side by side.
		Application.CaptureScreenshot (Directory.GetCurrentDirectory () + Path.DirectorySeparatorChar + "LevelEditorData/LevelChunks" + Path.DirectorySeparatorChar + chunkFullName + ".png");
		// Save throws if the LevelChunks folder does not exist; nothing here creates it.
		doc.Save ("LevelEditorData/LevelChunks" + Path.DirectorySeparatorChar + chunkFullName + ".xml");

		// Returns the plain chunk name, not the prefixed file name.
		return LevelEditorGlobals.currentChunkName;
	}

	/// <summary>
	/// Extension method on LevelChunkData; an empty or omitted pathToSave means
	/// LevelEditorData/LevelChunks. A given path is joined to the file name with no separator
	/// added, so it must end with one, e.g. Out/ gives Out/level_chunk_beach_{1234}.xml.
	/// </summary>
	public static void GenerateLevelXML(this LevelChunkData data, string pathToSave = "")
	{
		XmlDocument doc = new XmlDocument();
		XmlElement LevelElement = doc.CreateElement ("Level");
		doc.AppendChild (LevelElement);

		XmlElement MetaElement = doc.CreateElement ("Meta");
		LevelElement.AppendChild (MetaElement);


		XmlElement GUID = doc.CreateElement("GUID");
		GUID.InnerText = data.guid;
		XmlElement NAME = doc.CreateElement("Name");
		NAME.InnerText = data.name;
		XmlElement DATE_OF_CREATION = doc.CreateElement("DateOfCreation");
		DATE_OF_CREATION.SetAttribute("Year",data.creationDate.Year.ToString());
		DATE_OF_CREATION.SetAttribute("Month",data.creationDate.Month.ToString());
		DATE_OF_CREATION.SetAttribute("Day",data.creationDate.Day.ToString());
		XmlElement DATE_OF_EDIT = doc.CreateElement("DateOfLastEdit");
		DATE_OF_EDIT.SetAttribute("Year",data.lastEditDate.Year.ToString());
		DATE_OF_EDIT.SetAttribute("Month",data.lastEditDate.Month.ToString());
		DATE_OF_EDIT.SetAttribute("Day",data.lastEditDate.Day.ToString());
		XmlElement ORIGINAL_AUTHOR = doc.CreateElement("OriginalAuthor");
		ORIGINAL_AUTHOR.InnerText = data.originalAuthor;
		XmlElement LAST_AUTHOR = doc.CreateElement("LastAuthor");
		LAST_AUTHOR.InnerText = data.lastAuthor;
		
		MetaElement.AppendChild(GUID);
		MetaElement.AppendChild(NAME);
		MetaElement.AppendChild(DATE_OF_CREATION);
		MetaElement.AppendChild(DATE_OF_EDIT);
		MetaElement.AppendChild(ORIGINAL_AUTHOR);
		MetaElement.AppendChild(LAST_AUTHOR);


		XmlElement MetaWoodyElement = doc.CreateElement ("MetaWoody");
		LevelElement.AppendChild (MetaWoodyElement);
		
		XmlElement DIFFICULTY_LEVEL = doc.CreateElement ("DifficultyLevel");
		DIFFICULTY_LEVEL.InnerText = data.difficultyLevel.ToString ();
		XmlElement HAS_WOW_MOMENT = doc.CreateElement ("HasWowMoment");
		HAS_WOW_MOMENT.InnerText = data.hasWowMoment.ToString ().ToLowerInvariant ();
		XmlElement HAS_TIME_EXTENDER = doc.CreateElement ("HasTimeExtender");
		// HasTimeExtender is filled from hasCheckpoint, under the same element name the other
		// overload writes.
		HAS_TIME_EXTENDER.InnerText = data.hasCheckpoint.ToString ().ToLowerInvariant ();
		XmlElement DISTANCE_TO_REACH_CHECKPOINT = doc.CreateElement ("DistanceToReachCheckpoint");
		DISTANCE_TO_REACH_CHECKPOINT.InnerText = data.distanceToReachCheckpoint.ToString ();
		
		MetaWoodyElement.AppendChild (DIFFICULTY_LEVEL);
		MetaWoodyElement.AppendChild (HAS_WOW_MOMENT);
		MetaWoodyElement.AppendChild (HAS_TIME_EXTENDER);


		XmlElement LevelMarginsElements = doc.CreateElement ("Margins");
		LevelMarginsElements.SetAttribute ("left", data.leftMargin.x.ToString ());
		LevelMarginsElements.SetAttribute ("right", data.rightMargin.x.ToString ());
		LevelElement.AppendChild (LevelMarginsElements);


		XmlElement ObjectsElement = doc.CreateElement ("Objects");
		LevelElement.AppendChild (ObjectsElement);
		
		for(int i = 0; i < data.gameElements.Count; i++)
		{
			// gameElements is read by index and each entry is cast to GameElementData, so an entry
			// of another type throws InvalidCastException.
			GameElementData elementData = (GameElementData)data.gameElements[i];

			XmlElement node = doc.CreateElement ("GameObject");

			LevelElement.AppendChild (node);

			node.SetAttribute ("prefabPath", elementData.prefabPath);
			// The layer number comes from the stored data, not from the order of the list.
			node.SetAttribute ("Layer", elementData.layer.ToString ());
			XmlElement TransformElem = doc.CreateElement ("Transform");
			node.AppendChild (TransformElem);
			XmlElement positionElement = doc.CreateElement ("Position");
			XmlElement rotationElement = doc.CreateElement ("Rotation");
			XmlElement scaleElement = doc.CreateElement ("Scale");
			
			TransformElem.AppendChild (positionElement);
			TransformElem.AppendChild (rotationElement);
			TransformElem.AppendChild (scaleElement);
			
			positionElement.SetAttribute ("X", elementData.position.x.ToString ());
			positionElement.SetAttribute ("Y", elementData.position.y.ToString ());
			positionElement.SetAttribute ("Z", elementData.position.z.ToString ());
			
			// Euler angles in degrees, as Unity shows them in the inspector.
			rotationElement.SetAttribute ("X", elementData.eulerAngles.x.ToString ());
			rotationElement.SetAttribute ("Y", elementData.eulerAngles.y.ToString ());
			rotationElement.SetAttribute ("Z", elementData.eulerAngles.z.ToString ());
			
			scaleElement.SetAttribute ("X", elementData.scale.x.ToString ());
			scaleElement.SetAttribute ("Y", elementData.scale.y.ToString ());
			scaleElement.SetAttribute ("Z", elementData.scale.z.ToString ());
		}

		string chunkFullName = "level_chunk_" + data.name + "_{" + data.guid + "}";

		if(string.IsNullOrEmpty(pathToSave))
			pathToSave = "LevelEditorData/LevelChunks" + Path.DirectorySeparatorChar;

		Debug.Log(pathToSave  + chunkFullName + ".xml");

		// As in the other overload, saving throws if the folder is missing.
		doc.Save (pathToSave + chunkFullName + ".xml");
	}

	/// <summary>
	/// Unlike the level methods, the root is Objects and each GameObject node goes inside it, with
	/// no metadata or margins.
	/// </summary>
	public static void GenerateBrushXML()
	{
		XmlDocument doc = new XmlDocument();

		XmlElement ObjectsElement= doc.CreateElement ("Objects");
		doc.AppendChild (ObjectsElement);

		
		// FindGameObjectsWithTag returns only active objects, in no set order, so a hidden layer
		// is left out and layer numbers follow whatever order Unity returns.
		GameObject[] allLayers = GameObject.FindGameObjectsWithTag (Tags.Layer);
		int currentLayerNumber = 1;
		foreach (GameObject g in allLayers) {
			for (int x=0; x<g.transform.childCount; x++) {
				GameObject child = g.transform.GetChild (x).gameObject; 
				
				XmlElement node = doc.CreateElement ("GameObject");
				
				ObjectsElement.AppendChild (node);
				
				// As in GenerateLevelXML, this renames the scene object itself.
				child.name = child.name.Replace ("(Clone)", string.Empty);
				node.SetAttribute ("prefabPath", child.name);
				node.SetAttribute ("Layer", currentLayerNumber.ToString ());

				XmlElement TransformElem = doc.CreateElement ("Transform");
				node.AppendChild (TransformElem);

				XmlElement positionElement = doc.CreateElement ("Position");
				XmlElement rotationElement = doc.CreateElement ("Rotation");
				XmlElement scaleElement = doc.CreateElement ("Scale");
				
				TransformElem.AppendChild (positionElement);
				TransformElem.AppendChild (rotationElement);
				TransformElem.AppendChild (scaleElement);
				
				positionElement.SetAttribute ("X", child.transform.position.x.ToString ());
				positionElement.SetAttribute ("Y", child.transform.position.y.ToString ());
				positionElement.SetAttribute ("Z", child.transform.position.z.ToString ());
				
				// Quaternion components again, with w left out.
				rotationElement.SetAttribute ("X", child.transform.rotation.x.ToString ());
				rotationElement.SetAttribute ("Y", child.transform.rotation.y.ToString ());
				rotationElement.SetAttribute ("Z", child.transform.rotation.z.ToString ());
				
				scaleElement.SetAttribute ("X", child.transform.lossyScale.x.ToString ());
				scaleElement.SetAttribute ("Y", child.transform.lossyScale.y.ToString ());
				scaleElement.SetAttribute ("Z", child.transform.lossyScale.z.ToString ());
			}
			currentLayerNumber ++;
		}
		

		
		// A new GUID on each call, so repeated saves make new files rather than replacing one.
		string chunkFullName = "brush_" + System.Guid.NewGuid();
		
		Application.CaptureScreenshot (Directory.GetCurrentDirectory () + Path.DirectorySeparatorChar + "LevelEditorData/Brushes" + Path.DirectorySeparatorChar + chunkFullName + ".png");

		// The brush screenshot and XML share one name, and both paths resolve against the current
		// directory.
		doc.Save ("LevelEditorData/Brushes" + Path.DirectorySeparatorChar + chunkFullName + ".xml");
	}
}
