/*
 * Holds the method names that are passed as strings to Unity's SendMessage and BroadcastMessage,
 * grouped by the component that sends or receives them. A receiver is found by matching its method
 * name to a constant's value, not to the field's name. So fields spelled with a lowercase on
 * prefix still deliver to methods beginning with On, and a few values differ from their field
 * names. The checkpoint pair is sent by CheckpointController and matches methods declared in
 * CheckpointIndicatorController.
 */
using UnityEngine;

/// <summary>
/// Being const, each value is fixed at compile time and copied into every place that uses it; the
/// class holds no state and needs no instance.
/// </summary>
internal class GameMessages
{
	//CHECKPOINT CONTROLLER
	public const string CheckpointOnPool = "CheckpointOnPool";
	/// <summary>
	/// CheckpointController sends these with the checkpoint's transform as the argument, matching
	/// the Transform parameter of the indicator methods with the same names.
	/// </summary>
	public const string CheckpointOnUnpool = "CheckpointOnUnpool";
	
	//CHESTPART CONTROLLER
	public const string OnGamePlayCameraUp = "OnGamePlayCameraUp";
	public const string OnGamePlayCameraDown = "OnGamePlayCameraDown";
	/// <summary>
	/// With its default options, SendMessage logs an error when no component on the target has a
	/// matching method. A value renamed without renaming its receiver therefore fails at run time,
	/// not at compile time.
	/// </summary>
	public const string StartPowerUpAnimation = "StartPowerUpAnimation";
	public const string ChangePowerUpAnimationTime = "ChangePowerUpAnimationTime";
	
	//CALENDAR SCREEN CONTROLLER
	public const string AnimateElement = "AnimateElement";
	public const string OnCalendarAnimationFinished = "OnCalendarAnimationFinished";
	public const string OnCalendarScreenHide = "OnCalendarScreenHide";
	public const string OnCalendarScreenShow = "OnCalendarScreenShow";
	public const string OnCalendarSetDays = "OnCalendarSetDays";
	/// <summary>
	/// Generic names like these reach every component on the target object that declares such a
	/// method, not only a screen controller.
	/// </summary>
	public const string ShowScreen = "ShowScreen";
	public const string HideScreen = "HideScreen";

	//CHECKPOINT INDICATOR CANVAS
	public const string HideCheckpointCanvas = "HideCheckpointCanvas";

	//COINS PACKS SCREEN
	public const string OnCoinsPacksScreenHide = "OnCoinsPacksScreenHide";
	public const string OnCoinsPacksScreenShow = "OnCoinsPacksScreenShow";

	//COMPLETE MISSION MINUTELY MISSION
	public const string OnCompletedMissionScreenShow = "OnCompletedMissionScreenShow";
	public const string OnCompletedMissionScreenHide = "OnCompletedMissionScreenHide";

	//CONGRATULATIONS SCREEN
	public const string OnCongratulationsAnimationFinished = "OnCongratulationsAnimationFinished";
	public const string OnCongratulationsScreenHide = "OnCongratulationsScreenHide";
	public const string OnCongratulationsScreenShow = "OnCongratulationsScreenShow";
	
	//CREDITS CONTROLLER
	public const string onCreditsBackButtonClicked = "OnCreditsBackButtonClicked";
	/// <summary>
	/// The field names start with a lowercase on but the values use On, so the receiving methods
	/// must be spelled OnCreditsBackButtonClicked, OnShowCredits and OnHideCredits.
	/// </summary>
	public const string onShowCredits = "OnShowCredits";
	public const string onHideCredits = "OnHideCredits";
	
	//GAMEOVER CONTROLLER
	public const string OnShowGameOver = "OnShowGameOver";
	public const string HideGameOver = "HideGameOver";
	public const string OnGetCoinsShow = "OnGetCoinsShow";
	public const string OnGetCoinsHide = "OnGetCoinsHide";
	public const string UpdateCoins = "UpdateCoins";
	
	// Tutorial First Canvas
	public const string OnPauseClicked = "OnPauseClicked";
	public const string ShowHudScreen = "ShowHudScreen";
	public const string HideHudScreen = "HideHudScreen";

	public const string ShowClockForTutorial = "ShowClockForTutorial";	
	public const string StartGameAfterTutorial = "StartGameAfterTutorial";
	public const string HideContinueImage = "HideContinueImage";
	
	// END OF GAME MSGS
	
	//HOME CONTROLLER
	public const string onHomeScreenHide = "OnHomeScreenHide";
	public const string onHomeScreenShow = "OnHomeScreenShow";
	public const string UpdateGoogleSignInButtonVisibility = "UpdateGoogleSignInButtonVisibility";
	
	//INDICATORS CONTROLLER
	public const string HideImageIndicator = "HideImageIndicator";
	
	//MESSAGE CONTROLLER
	public const string StartCountDown= "StartCountDown";
	/// <summary>
	/// This is a different string from StartCountDownAnimation further down, so the two reach
	/// different methods.
	/// </summary>
	public const string StartTimesUp = "StartTimesUp";
	public const string StartGameOver = "StartGameOver";
	public const string HidePowerUpContainer = "HidePowerUpContainer";
	
	//MANEUVER CONTROLLER
	public const string ShowTextOfManeuvers = "ShowTextOfManeuvers";
	public const string HideManeuverScreen = "HideManeuverScreen";
	
	//MISSION SCREEN CONTROLLER
	public const string OnMissionScreenShow = "OnMissionScreenShow";
	public const string OnMissionScreenHide = "OnMissionScreenHide";
	
	//MISSIONS COMPLETED
	public const string HideMissionsCompletedCanvas = "HideMissionsCompleted";
	/// <summary>
	/// This value matches its field name, but the Hide entry just above sends
	/// HideMissionsCompleted, without the Canvas suffix.
	/// </summary>
	public const string ShowMissionsCompletedCanvas = "ShowMissionsCompletedCanvas";	

	//MESSAGE BOX CONTROLLER
	public const string OnMessageButtonClicked = "OnMessageButtonClicked";
	public const string OnMessageButton1Clicked = "OnMessageButton1Clicked";
	public const string OnMessageButton2Clicked = "OnMessageButton2Clicked";
	public const string ShowMessageBox = "ShowMessageBox";
	
	//PAUSE CONTROLLER
	public const string HidePauseCanvas = "HidePauseCanvas";
	public const string ShowPauseCanvas = "ShowPauseCanvas";
	
	//PAYMENT CONTROLLER
	public const string OnPaymentScreenHide = "OnPaymentScreenHide";
	public const string OnPaymentScreenShow = "OnPaymentScreenShow";
	public const string OnPaymentMethodSelected = "OnPaymentMethodSelected";
	public const string ShowPaymentFade = "ShowPaymentFade"; 
	public const string HidePaymentFade = "HidePaymentFade";
	public const string OnPaymentLoadingScreenHide = "OnPaymentLoadingScreenHide";
	public const string OnPaymentLoadingScreenHideSuccess = "OnPaymentLoadingScreenHideSuccess";
	public const string OnPaymentLoadingScreenShow = "OnPaymentLoadingScreenShow";
	
	//RANKING CONTROLLER
	public const string OnRankingListItemButtonClicked = "OnRankingListItemButtonClicked";
	public const string OnRankingLeagueButtonClicked = "OnRankingLeagueButtonClicked";
	public const string OnShowLeagueSystemScreen = "OnShowLeagueSystemScreen";
	public const string OnLeagueSystemBackButtonClicked = "OnLeagueSystemBackButtonClicked";
	public const string OnRankingTabChanged = "OnRankingTabChanged";
	
	//SETTINGS CONTROLLER
	public const string onSettingsScreenShow = "OnSettingsScreenShow";
	public const string onSettingsScreenHide = "OnSettingsScreenHide";
	public const string onSettingsScreenCreditsClicked = "OnSettingsScreenCreditsClicked";
	
	//SHOP SCREEN CONTROLLER
	public const string HideStoreScreen = "HideStoreScreen";
	public const string ShowStoreScreen = "ShowStoreScreen";
	public const string ShopScreenNotEnoughCoins = "ShopScreenNotEnoughCoins";
	public const string onHideUseConsumables = "OnHideUseConsumables";
	public const string onShowUseConsumables = "OnShowUseConsumables";	
	/// <summary>
	/// Unlike its neighbours, this value starts with a lowercase on, and method lookup is exact, so
	/// the receiver must be named onShowHeart.
	/// </summary>
	public const string onShowHeart = "onShowHeart";	
		
	//STORE SCREEN
	public const string onShopScreenItemChanged = "OnShopScreenItemChanged";
	public const string onRequiredMessageBox = "OnRequiredMessageBox";
	/// <summary>
	/// This value is also lowercase, unlike the other entries in this group.
	/// </summary>
	public const string onRequiredCoinsPackScreen = "onRequiredCoinsPackScreen";
	public const string onCoinsPacksBackButtonClicked = "OnCoinsPacksBackButtonClicked";
	
	//GAME OVER SCREEN
	public const string OnGameOverScreenStoreButtonClicked = "OnGameOverScreenStoreButtonClicked";
	public const string OnGameOverScreenRankingButtonClicked = "OnGameOverScreenRankingButtonClicked";
	public const string OnGameOverScreenHomeButtonClicked = "OnGameOverScreenHomeButtonClicked";
	public const string UpdateGetCoinsText = "UpdateGetCoinsText";
	
	//HOME SCREEN
	public const string OnShopButtonClicked = "OnShopButtonClicked";
	
	// GAME CONTROLLER
	public const string OnGameOver = "OnGameOver";

	// GLOBAL MULTICAST MESSAGES
	public const string StartCountDownAnimation = "StartCountDownAnimation";
	/// <summary>
	/// Under BroadcastMessage, a name reaches matching methods on the target and on all its child
	/// objects. A new method with one of these names anywhere below a receiver will also run.
	/// </summary>
	public const string PauseCountDownAnimation = "PauseCountDownAnimation";
	public const string ResumeCountDownAnimation = "ResumeCountDownAnimation";
	public const string StartTimesUpAnimation = "StartTimesUpAnimation";
	public const string StartGameOverAnimation = "StartGameOverAnimation";
	public const string OnCountDownFinished = "OnCountDownFinished";
	public const string OnTimesUpFinished = "OnTimesUpFinished";
	public const string CreateMessageBox = "CreateMessageBox";
	public const string Create2ButtonMessageBox = "Create2ButtonMessageBox";

	// MISSION CONTROLLER
	public const string UpdateMissionsDescription = "UpdateMissionsDescription";
	
	// SHOP SCREEN
	public const string onShopScreenSetConsumableCountLevel = "SetConsumableCountLevel";
	/// <summary>
	/// These values drop the onShopScreen prefix of their field names, so the receivers are named
	/// SetConsumableCountLevel, SetConsumableMaxedOut and SetUpgradeBarLevel.
	/// </summary>
	public const string onShopScreenSetConsumableMaxedOut = "SetConsumableMaxedOut";
	public const string onShopScreenSetUpgradeBarLevel = "SetUpgradeBarLevel";

	//EXPLANATION TEXT CONTROLLER
	public const string ShowTutorialText = "ShowTutorialText";
	public const string HideTutorial = "HideTutorial";

	//MISSION MANAGER
	public const string OnMissionLevelUpdate = "OnMissionLevelUpdate";

	//TRICKS CONTROLLER
	public const string HideTricksText = "HideTricksText";
	/// <summary>
	/// Renaming a field here changes no behaviour; changing its value means renaming every
	/// receiving method to match.
	/// </summary>
	public const string CancelTricksText = "CancelTricksText";
}
