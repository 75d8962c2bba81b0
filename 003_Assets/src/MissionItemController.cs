using UnityEngine;
using UnityEngine.UI;

    /// <summary>
    /// Mission item controller.
    /// Doesn't handle state realtime like power up item controller because it doesn't need to.
    /// </summary>
    public class MissionItemController : MonoBehaviour
    {
        /// <summary>
        /// The price to skip the mission.
        /// </summary>
        public string SkipPrice;

        /// <summary>
        /// The mission description.
        /// </summary>
        public string Description;

        /// <summary>
        /// The mission item state.
        /// </summary>
        public MissionState missionItemState;

        /// <summary>
        /// The mission complete text color.
        /// </summary>
        public Color missionCompleteTextColor;

        /// <summary>
        /// The mission default text color.
        /// </summary>
        public Color missionDefaultTextColor;

        /// <summary>
        /// The mission text.
        /// </summary>
        public Text missionText;

        /// <summary>
        /// The mission outline text.
        /// </summary>
        public Outline missionOutlineText;

        /// <summary>
        /// The mission background image.
        /// </summary>
        public Image bgImage;

        /// <summary>
        /// The mission background sprite default.
        /// </summary>
        public Sprite spriteBgDefault;

        /// <summary>
        /// The mission background sprite completed.
        /// </summary>
        public Sprite spriteBgCompleted;

        /// <summary>
        /// The skip button.
        /// </summary>
        public GameObject skipButton;

        /// <summary>
        /// The mark object.
        /// </summary>
        public GameObject markObject;

        /// <summary>
        /// Gets a value indicating whether this instance is completed.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is completed; otherwise, <c>false</c>.
        /// </value>
        public bool IsCompleted
        {
            get
            {
                // Completion is read from the state last seen by Update, so it lags a change to
                // missionItemState by one frame.
                return _lastMissionItemState == MissionState.Completed;
            }
        }
        
        public int missionNumber;

        /// <summary>
        /// The animator for skip button.
        /// </summary>
        public Animator skipButtonAnimator;

        /// <summary>
        /// Holds the state at the end of the previous frame; Update compares against it to redraw
        /// only when the state changes.
        /// </summary>
        private MissionState _lastMissionItemState;
        
        /// <summary>
        /// The show skip button.
        /// </summary>
        public bool showSkipButton = true;
        
        private GameObject gameStoreScreenObject;

        /// <summary>
        /// Awake this instance.
        /// </summary>
        void Awake()
        {
            // Seeded from the inspector value so the first Update does not count the starting
            // state as a change.
            _lastMissionItemState = missionItemState;
        }

        /// <summary>
        /// Raises the show price animation finished event.
        /// </summary>
        private void OnShowPriceAnimationFinished()
        {
          
        }

        /// <summary>
        /// Raises the purchase button clicked event.
        /// </summary>
        public void OnPurchaseButtonClicked()
        {
            // missionNumber must be a valid index into MissionManager.Instance.runnerMissions.
            var runnerMission = MissionManager.Instance.runnerMissions[missionNumber];

            var playerStorageModel = Assets.Storage.GameStorageManager.Instance.Player;

            int price = runnerMission.SkipPrice;

            // A price equal to the balance is allowed and leaves zero coins.
            if (playerStorageModel.Coins >= price)
            {
                playerStorageModel.Coins -= price;

                // The model is assigned back so the storage manager sees the reduced balance.
                Assets.Storage.GameStorageManager.Instance.Player = playerStorageModel;

                runnerMission.SkipAction();

                // Setting the state here lets the next Update redraw the card as completed.
                missionItemState = MissionState.Completed;

                // Runs after SkipAction so the skipped mission is counted among the completed
                // ones.
                MissionManager.Instance.VerifyCompletedMissions();

                // Parent screens refresh the coin total and the mission texts; SendMessageUpwards
                // requires some receiver for each name.
                SendMessageUpwards("UpdateGetCoinsText");
                SendMessageUpwards("UpdateMissionsDescription");
            }
            else
            {
                var messageBoxData = new MessageBoxData();
                messageBoxData.message = "Sorry! Not enough coins!";
                messageBoxData.isUsing2Buttons = true;
                messageBoxData.button1Name = "Get Coins";
                messageBoxData.button2Name = "OK";
                // Only the first button gets a callback; the second just closes the box.
                messageBoxData.callbackButton1 = () =>
                {
                    SendMessageUpwards("onRequiredCoinsPackScreen");
                };

                SendMessageUpwards("OnRequiredMessageBox", messageBoxData);
            }
        }

        private void ShowGameStoreScreen()
        {
            var gameStoreScreenGameObject = SelveFenUtils.NewGameObject("GameStore", Tags.Untagged, SelveFenUtils.IconType.Tab, SelveFenUtils.IconColor.Gray);
            gameStoreScreenGameObject.AddComponent<GameStoreScreen>();

            gameStoreScreenGameObject.transform.parent = GameObject.FindGameObjectWithTag(Tags.GUICamera).transform;
            Vector3 position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0f));
            position.z = 0f;
            gameStoreScreenGameObject.transform.position = position;

            // The coins pack screen is switched on one second later, after the store object
            // exists.
            this.Invoke("ShowCoinsPacksScreen", 1f);

            gameStoreScreenObject = gameStoreScreenGameObject;
        }

        private void ShowCoinsPacksScreen()
        {
            if (gameStoreScreenObject != null)
            {
                GameStoreScreen gameStoreScreen = this.gameStoreScreenObject.GetComponent<GameStoreScreen>();
                gameStoreScreen.CoinsPacksScreenEnabled = true;
            }
        }

        /// <summary>
        /// Start this instance.
        /// </summary>
        // Use this for initialization
        void Start()
        {
            Description = "Fique sem bater por 5 minutos.";
        }

        /// <summary>
        /// Update this instance.
        /// Check if the state of mission item changed, and update view.
        /// </summary>
        void Update()
        {
            // Redraws only on a change, so the view does not reset the animator every frame.
            if (_lastMissionItemState != missionItemState)
            {
                UpdateView();
            }
            _lastMissionItemState = missionItemState;
        }

        /// <summary>
        /// Shows the screen.
        /// Called when swiping to this description.
        /// </summary>
        public void ShowScreen()
        {
            UpdateDescription();
            UpdateView();
        }

        /// <summary>
        /// Updates the view depending on its state.
        /// </summary>
        private void UpdateView()
        {
            if (missionItemState == MissionState.Default)
            {
                bgImage.sprite = spriteBgDefault;
                missionText.color = missionDefaultTextColor;
                skipButton.SetActive(true);
                markObject.SetActive(false);

                missionOutlineText.enabled = true;

                // The completed branch resets all the skip button triggers, so none is left queued
                // while the button is hidden.
                skipButtonAnimator.SetTrigger("Normal");
            }
            else if (missionItemState == MissionState.Completed)
            {
                bgImage.sprite = spriteBgCompleted;
                missionText.color = missionCompleteTextColor;
                skipButton.SetActive(false);
                markObject.SetActive(true);
                missionOutlineText.enabled = false;

                skipButtonAnimator.ResetTrigger("Highlighted");
                skipButtonAnimator.ResetTrigger("Pressed");
                skipButtonAnimator.ResetTrigger("Disabled");
                skipButtonAnimator.ResetTrigger("Normal");
            }
        }

        /// <summary>
        /// Updates the mission description and state.
        /// </summary>
        public void UpdateDescription()
        {
            var mission = MissionManager.GetRunnerMission(missionNumber);
            this.Description = mission.GetDescriptionText();

            missionText.text = Description;

            if (mission.IsFinished)
            {
                missionItemState = MissionState.Completed;
            }
            else
            {
                missionItemState = MissionState.Default;
            }
            
            // The displayed price string is fixed here and is separate from
            // runnerMission.SkipPrice, which is what is actually charged.
            SkipPrice = "20000";
        }
    }
