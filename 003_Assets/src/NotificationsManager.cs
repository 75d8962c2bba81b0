/*
 * Shows notifications through a dedicated orthographic camera drawn over the main one:
 * mission-completed popups on a UI canvas and modal message boxes taken from a pool. A message box
 * freezes time while it is up, and requests made while one is open wait in a queue, shown one
 * after another as each is dismissed by its button or the Escape key, with dismissal run through
 * InputManager. IsShown tracks whether a box is up and raises IsShownChanged on each change.
 * Mission descriptions queued by NotifyMissionSuccess become popups at a rate of one per frame in
 * Update.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using UnityEngine.UI;

public class NotificationsManager : MonoBehaviour
{
	private static NotificationsManager _instance;
	private GameObject _popupPrefab;

	private static Camera _notificationsCamera;

	private Queue<GameObject> _popupQueue;
	private Queue<string> _messageBoxStringQueue = new Queue<string>();
	
	private GameObject _messageBox;
	private Action _okButtonClicked;
	
	private Queue<MessageBoxStruct> _messageBoxQueue;
	
	private GameObject canvas;
	/// <summary>
	/// True while the last box scales out, so Update doesn't clear IsShown before the exit tween
	/// ends.
	/// </summary>
	private bool onMessageBoxExitAnimation;

	private static bool isShown;

	public static event Action IsShownChanged;
	public static event Action Started;

	public static NotificationsManager Instance
	{
		get
		{
			// Reading Instance creates the manager, its camera and GUI layer manager if none
			// exists yet.
			Instantiate();
			
			return _instance;
		}
	}
	
	public static void Instantiate()
	{
		if (!_instance)
		{
			GameObject go = SelveFenUtils.NewGameObject("NotificationsManager", Tags.Untagged, SelveFenUtils.IconType.Tab, SelveFenUtils.IconColor.Gray);
			go.layer = LayerMask.NameToLayer(Layers.Notifications);
			
			// Moves the camera 20 units back along z, in front of content placed at z = 0.
			go.transform.position = Vector3.forward * -20;
			
			go.AddComponent<Camera>();
			go.AddComponent<GUILayerManager>();
			go.AddComponent<NotificationsManager>();
			
			// Awake already set _instance during AddComponent; this reads back the same component.
			_instance = go.GetComponent<NotificationsManager>();
		}
	}

	public static bool IsShown
	{
		get { return NotificationsManager.isShown; }
		private set
		{
			// IsShownChanged fires only on an actual change, so repeated assignments of the same
			// value stay silent.
			if (NotificationsManager.isShown != value)
			{
				NotificationsManager.isShown = value;

				if (IsShownChanged != null)
				{
					IsShownChanged();
				}
			}
		}
	}

	public static bool IsMissionShown
	{
		// Going through Instance creates the manager if it is missing.
		get { return (Instance._popupQueue != null && Instance._popupQueue.Count > 0); }
	}

	void Awake()
	{
		_instance = this;
		IsShown = false;
		
		_messageBox = null;
		
		_notificationsCamera = GetComponent<Camera>();
		_notificationsCamera.orthographic = true;
		// An orthographic size of 2 makes the view 4 world units tall.
		_notificationsCamera.orthographicSize = 2;
		_notificationsCamera.depth = 1; // So that is rendered over the main camera
		
		// Get prefab
		_popupPrefab = Resources.Load ("Prefabs/GUI/MissionNotificationPopUp") as GameObject;

		// Setup queue
		_popupQueue = new Queue<GameObject>();
		_currentAnimation = null;
		
		// GUI Layer
		_guiLayerManager = GetComponent<GUILayerManager> ();


		// Setup queue
		_messageBoxQueue = new Queue<MessageBoxStruct>(); 

		// Find necessary objects
		canvas = GameObject.FindGameObjectWithTag(Tags.CompletedMissionsCanvas);
	}

	// Use this for initialization
	void Start()
	{
        // Three MessageBox objects are pooled before any box is requested.
        GameElementsPoolManager.Instance.CreatePool("Prefabs/GUI/MessageBox", 3);

		// Clearing only depth keeps the main camera's image beneath, and the culling mask limits
		// this camera to the Notifications layer.
		_notificationsCamera.clearFlags = CameraClearFlags.Depth;
		_notificationsCamera.cullingMask = SelveFenUtils.LayerMaskFromLayerName(Layers.Notifications);

		if (Started != null)
		{
			Started();
		}
	}
	
	//Notificación de una misión completada
	public void NotifyMissionSuccess(string missionDescription)
	{
        _messageBoxStringQueue.Enqueue(missionDescription);
	}

    private void CreateMissionSuccessBox(string missionDescription)
    {
        // Instatiate object
        GameObject popup = Instantiate(_popupPrefab) as GameObject;
        Vector3 showPosition = _notificationsCamera.ViewportToWorldPoint(new Vector3(.5f, 1.5f, 0));
        showPosition.z = 0;

        popup.transform.SetParent(canvas.transform);

        RectTransform rt = popup.GetComponent<RectTransform>();
        // Stretches the popup across its parent with small vertical insets.
        rt.offsetMin = new Vector2(0, 1.5f);
        rt.offsetMax = new Vector2(1, -1.5f);

        popup.SendMessage("SetDescription", missionDescription);

        popup.GetComponent<Animator>().Play("MissionNotificationShow");

        GUIManager.Instance.BroadcastMessage("ShowMissionsCompletedCanvas");
    }

	private void PlayPopupAnimation(GameObject popup)
	{
		// Puts the popup's top 10 pixels below the top of the screen: the world y of that pixel
		// row minus half the sprite's height.
		float popupHeightHalf = popup.GetComponent<Image>().sprite.bounds.extents.y;
		float margintop = 10.0F;
		float cameraY = _notificationsCamera.ScreenToWorldPoint(Vector3.up * (_notificationsCamera.pixelHeight - margintop)).y;
		float yPosition = cameraY - popupHeightHalf;


		Vector3 destination = popup.transform.position;
		destination.y = yPosition;
		
		// Starts a chain of tweens on estimated time, so it plays even when time is frozen: slide
		// in for 0.5 s, hold, slide out, then destroy and show the next queued popup.
		_currentAnimation = LeanTween.move(popup, destination, 0.5f)
		                  .setEase(LeanTweenType.easeOutQuart)
		                  .setUseEstimatedTime(true)
		                  .setOnComplete(OnShowAnimationFinished)
		                  .setOnCompleteParam(popup);

		MasterAudio.FireCustomEvent("OnShowNotificationPopUp");
	}
	
	private void OnShowAnimationFinished(System.Object obj)
	{
		GameObject popup = (GameObject)obj;
		
		// Scaling to one over 2 seconds works as a two-second pause before the exit tween.
		_currentAnimation = LeanTween.scale(popup, Vector3.one, 2)
		                  .setUseEstimatedTime(true)
		                  .setOnComplete(HackDelayAnimationFinished)
		                  .setOnCompleteParam(popup);
	}
	
	private void HackDelayAnimationFinished(System.Object obj)
	{
		GameObject popup = (GameObject)obj;
		// Viewport y 1.5 is half a screen above the top, so the popup leaves the view.
		Vector3 destination = _notificationsCamera.ViewportToWorldPoint(new Vector3(.5f, 1.5f, 0));
		destination.z = 0;
		
		_currentAnimation = LeanTween.move(popup, destination, 0.5f)
		                  .setEase(LeanTweenType.easeInQuart)
		                  .setUseEstimatedTime(true)
		                  .setOnComplete(OnCurrentAnimationFinished)
		                  .setOnCompleteParam(popup);
	}

	private void OnCurrentAnimationFinished(System.Object obj)
	{
		Destroy((GameObject)obj);
		_currentAnimation = null;
		if (_popupQueue.Count > 0)
		{
			PlayPopupAnimation(_popupQueue.Dequeue());
		}
	}
	
	public void MessageBox(string message, Action okButtonClicked = null)
	{
		// Only one box shows at a time; later requests keep their message and callback in the
		// queue.
		if (!IsShown)
		{
			CreateMessageBox(message, okButtonClicked);
		}	
		else
		{
			_messageBoxQueue.Enqueue(new MessageBoxStruct{callback = okButtonClicked, message = message});
		}
	}
	
	private void CreateMessageBox(string message, Action callback)
	{
		IsShown = true;

        // Boxes come from the pool created in Start under the MessageBox name and are returned to
        // it when dismissed.
        _messageBox = GameElementsPoolManager.Instance.GetObjectOfPrefabType("MessageBox", transform, Vector3.zero);
        _messageBox.transform.position = GetComponent<Camera>().ViewportToWorldPoint(new Vector3(.5f, .5f, .5f));
        _messageBox.transform.parent = transform;
        IsShown = true;

		_messageBox.layer = LayerMask.NameToLayer(Layers.Notifications);
		
		_messageBox.transform.localScale = Vector3.one;
		
		TextMesh messageText = _messageBox.GetComponentInChildren<TextMesh>();
		messageText.text = message;
		TextSize textSize = new TextSize(messageText);
		textSize.FitToWidth(2);

		_messageBox.GetComponentInChildren<RoundTweenButton>().onClickedHandler = delegate
		{
			// The flag lets only one dismissal through per box, whether from repeated clicks or a
			// click plus Escape; it is set again when the next box opens.
			if (!goingToCloseMessageBox) return;
			goingToCloseMessageBox = false;
			// The lambda reads _messageBox when InputManager runs it, not when the click happens.
			InputManager.Instance.AddInputAction(() => onClicked(_messageBox));
		};
		
		_okButtonClicked = callback;
		
		FadeIn();
		
		// Time freezes while a box is up; the box tweens use estimated time so they still play.
		Time.timeScale = 0;
		goingToCloseMessageBox = true;
		onMessageBoxExitAnimation = false;
		
		MasterAudio.FireCustomEvent("OnShowNotificationPopUp");
	}

    private void onClicked(GameObject messageBox)
	{
		// Last box in line: _messageBox is cleared at once, and the callback runs right away,
		// before the scale-out tween finishes.
		if (_messageBoxQueue.Count == 0)
		{
            _messageBox = null;
			onMessageBoxExitAnimation = true;
			// Hide and destroy clicked button parent
            if (messageBox != null)
            {
				LeanTween.scale(messageBox, Vector3.zero, 0.5f)
						.setEase(LeanTweenType.easeOutCubic)
						.setUseEstimatedTime(true)
						.setOnComplete(delegate() {
					GameElementsPoolManager.Instance.PoolObject(messageBox, true);
					// Time resumes only if the game isn't over or paused, so closing a box doesn't
					// unpause the game.
					if (GameManager.Instance.GameState != GameState.GameOver &&
					    GameManager.Instance.GameState != GameState.Pause)
					{
						Time.timeScale = 1;
					}
                    FadeOut();
					
					// A callback may have opened a new box during the tween, in which case IsShown
					// stays true.
					if (_messageBox == null)
					{
						IsShown = false;
					}
					onMessageBoxExitAnimation = false;
				});
			}

            // If callback present, perform it
            if (_okButtonClicked != null)
            {
                _okButtonClicked.Invoke();
            }
        }
		else
		{
			// With boxes waiting, the current callback runs first, then this box scales out and
			// the next box is built when the tween completes.
			MessageBoxStruct mbs = _messageBoxQueue.Dequeue();
		    if (_okButtonClicked != null) _okButtonClicked.Invoke();
			LeanTween.scale(messageBox, Vector3.zero, 0.5f)
			.setEase(LeanTweenType.easeOutCubic)
			.setUseEstimatedTime(true)
			.setOnComplete(()=>
			{
				GameElementsPoolManager.Instance.PoolObject(messageBox, true);
				CreateMessageBox(mbs.message, mbs.callback);				
			});
		}
	}

	// Update is called once per frame
	public void Update ()
	{
		// Fallback that clears IsShown once no box is up, none is waiting and no exit tween is
		// running.
		if (!onMessageBoxExitAnimation && _messageBox == null && _messageBoxQueue.Count == 0)
		{
			IsShown = false;
		}

        // At most one mission popup is created per frame.
        if (_messageBoxStringQueue.Count > 0)
        {
            string mission = _messageBoxStringQueue.Dequeue();
            CreateMissionSuccessBox(mission);
        }

        // Escape dismisses the box the same way its button does, behind the same one-shot flag.
        if (_messageBox != null && goingToCloseMessageBox && Input.GetKeyDown(KeyCode.Escape))
        {
            goingToCloseMessageBox = false;
			InputManager.Instance.AddInputAction(() => onClicked(_messageBox));
        }
	}
	
	public void FadeIn()
	{
	}
	
	public void FadeOut()
	{
	}


	private LTDescr _currentAnimation;
	private GUILayerManager _guiLayerManager;
	private bool goingToCloseMessageBox;
}
