/*
 * Places and removes the in-run consumable buttons on the GUI camera. ShowConsumableButton reads
 * the stored counts of the score-multiplier and head-start items and creates one button for each
 * item the player owns, at a fixed viewport point. HideButtons destroys whichever buttons were
 * shown.
 */
using UnityEngine;
using GameStore;
using Assets.Storage;

public class CollectiblesManager : MonoBehaviour {

	static CollectiblesManager _instance = null;

	GameObject consumableButton;
	GameObject button2xScore, buttonHeadStart;
	GameObject guiCamera;

	public static CollectiblesManager Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = SelveFenUtils.NewGameObject("CollectiblesManager", Tags.CollectiblesManager,
				                                             SelveFenUtils.IconType.Tab, SelveFenUtils.IconColor.Gray);
				go.transform.position = Vector3.zero;
				
				// Awake runs during AddComponent and assigns _instance, so this same call returns
				// the new component.
				go.AddComponent<CollectiblesManager>();
			}
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
		consumableButton = Resources.Load<GameObject>("Prefabs/GUI/HUD/ConsumableButton");
		// Looked up once here, so a GUI camera tagged later is not picked up; ShowConsumableButton
		// places buttons through it.
		guiCamera = GameObject.FindGameObjectWithTag(Tags.GUICamera);
	}

	void Start()
	{
		HUDCanvasController.IsUsing2xScore = false;
	}

	public void ShowConsumableButton()
	{
		if(GameManager.IsOnTutorial)  
			return;

		// The margin is zero unless the 2x score button is shown; then the head start button goes
		// one button width to its right, so the two do not overlap.
		float margin = 0;

		int numKitsKhx = GameStorageManager.Instance.GetTotalItemCount(GameStoreManager.StoreItemType.PointsMultiplierConsumable);
		int numSurfBoard = GameStorageManager.Instance.GetTotalItemCount(GameStoreManager.StoreItemType.HeadStartConsumable);

		if(numKitsKhx > 0)
		{
			// Viewport (0.16, 0.31) with z 10 is a point ten units in front of the GUI camera, low
			// on the left of the screen; the button is parented to that camera.
			button2xScore = SelveFenUtils.InstantiatePrefab (consumableButton,
		                                               guiCamera.camera.ViewportToWorldPoint(new Vector3(0.16f, 0.31f,10)),
		                                               guiCamera.transform);
			margin = button2xScore.GetComponentInChildren<Renderer>().bounds.size.x;
		}

		if(numSurfBoard > 0)
		{
			buttonHeadStart = SelveFenUtils.InstantiatePrefab (consumableButton,
			                                               guiCamera.camera.ViewportToWorldPoint(new Vector3(0.16f, 0.31f,10)),
			                                               guiCamera.transform);
			buttonHeadStart.transform.position = new Vector3(buttonHeadStart.transform.position.x + margin, buttonHeadStart.transform.position.y, 10);
		}

	}

	public void HideButtons()
	{
		// Each check lets this run when none or only one of the buttons was shown.
		if(button2xScore != null)
			Destroy(button2xScore);

		if(buttonHeadStart != null)
			Destroy(buttonHeadStart);
	}

}
