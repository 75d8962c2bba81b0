/// <summary>
/// Snapshots a Transform's position, rotation and scale into a StoreTransform and writes them back,
/// in either local or world space; pair SaveLocal with LoadLocal and SaveWorld with LoadWorld,
/// since the stored fields do not record which space they came from.
/// </summary>
public class StoreTransform {
    public UnityEngine.Vector3 position;
    public UnityEngine.Quaternion rotation;
    public UnityEngine.Vector3 localScale; 
}

public static class TransformSerializationExtension {
    public static StoreTransform SaveLocal(this UnityEngine.Transform aTransform) {
		StoreTransform data = new StoreTransform ();
		
		data.position = aTransform.localPosition;
		data.rotation = aTransform.localRotation;
		data.localScale = aTransform.localScale;
		
		return data;
	}
    
    public static StoreTransform SaveWorld(this UnityEngine.Transform aTransform) {
		StoreTransform data = new StoreTransform ();
		
		data.position = aTransform.position;
		data.rotation = aTransform.rotation;
		// Scale is local in both modes because Unity's world scale, lossyScale, is read-only.
		data.localScale = aTransform.localScale;
		
		return data;
	}
    
    public static void LoadLocal(this UnityEngine.Transform aTransform, StoreTransform aData) {
		aTransform.localPosition = aData.position;
		aTransform.localRotation = aData.rotation;
		aTransform.localScale = aData.localScale;
	}
    
    public static void LoadWorld(this UnityEngine.Transform aTransform, StoreTransform aData) {
		aTransform.position = aData.position;
		aTransform.rotation = aData.rotation;
		aTransform.localScale = aData.localScale;
	}
}
