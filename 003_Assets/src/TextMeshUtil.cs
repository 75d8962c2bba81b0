/*
 * Hands out pooled text labels: Start registers the label prefab with the pool manager, CreateText
 * takes a label from the pool by prefab name and fills it in, SetText rewrites its text, and
 * DestroyText hands it back.
 */
using UnityEngine;

public class TextMeshUtil : MonoBehaviour {

	public GameObject labelPrefab;
	private static TextMeshUtil _instance;

	public static TextMeshUtil Instance
	{
		get
		{
			return _instance;
		}
	}
	
	void Awake() {
		// When several of these exist, the one that woke last becomes Instance.
		_instance = this;
	}
	
	void Start () {
		GameElementsPoolManager.Instance.CreatePool(labelPrefab, 10);
	}
	
	public GameObject CreateText (string description, float textSize) {
		GameObject label = GameElementsPoolManager.Instance.GetObjectOfPrefabType(labelPrefab.name, transform.parent, Vector3.zero);
		TextMesh[] labelTxtMeshArry = label.transform.GetComponentsInChildren<TextMesh>();
		foreach(TextMesh labelTxtMesh in labelTxtMeshArry) {
			labelTxtMesh.text = description;
			labelTxtMesh.characterSize = textSize;
			Color c = labelTxtMesh.color;
			c.a = 1;
			// Meshes whose name lacks "shadow" become opaque white; shadow meshes keep their own
			// colour with alpha forced to 1.
			if(!labelTxtMesh.gameObject.name.Contains("shadow")) {c = new Color(1,1,1,1);};
			labelTxtMesh.color = c;
		}

		return label;
	}
	
	public static void SetText(GameObject gameObject, string description) {
		TextMesh[] labelTxtMeshArry = gameObject.transform.GetComponentsInChildren<TextMesh>();
		foreach(TextMesh labelTxtMesh in labelTxtMeshArry) {
			labelTxtMesh.text = description;
		}
	}
	
	public static void DestroyText(GameObject textObject) {
		GameElementsPoolManager.Instance.PoolObject(textObject, true);
	}
}
