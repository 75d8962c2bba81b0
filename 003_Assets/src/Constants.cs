/*
 * Holds shared compile-time values: limits for concurrent and total missions, and a nested set of
 * string keys naming gameplay events and achievements. Events are matched by their string value,
 * so code that raises an event and code that reads it must use exactly the same value. Changing a
 * value here changes which records match.
 */
using UnityEngine;
using SmartLocalization;

public class Constants  {

	/// <summary>
	///  We have a limit of how many missions we can run at the same time
	/// </summary>
	public const int MaxNumberRunningMissions = 3;

	// Mission count to know when we should re-roll again
	public const int TotalNumberMissions = 72;

	/// <summary>
	/// Every member is const or static, so an instance holds no state, and the members are reached
	/// through the type name.
	/// </summary>
	public Constants()
	{

	}

	// Declare Events in this static class

	public static class Events
	{
		/// <summary>
		/// Most values here repeat their field name, so the string itself identifies the event.
		/// </summary>
		public const string PointsInASpin = "PointsInASpin";
		public const string PointsInASpinAfterRampJump = "PointsInASpinAfterRampJump";
		public const string PointsScored = "PointsScored";
		public const string CoinsCollected = "CoinsCollected";
		public const string CoinsCollectedWhileMagnetIsActive = "CoinsCollectedWhileMagnetIsActive";
		public const string BoxCrashed = "BoxCrashed";
		public const string JumpOverRamp = "JumpOverRamp";
		public const string JumpOverIsland = "JumpOverIsland";
		public const string JumpOverSandBanks = "JumpOverSandBanks";
		public const string JumpOverCheckpoint = "JumpOverCheckpoint";
		public const string RampExit = "RampExit";
		public const string SpinStarted = "SpinStarted";
		public const string SpinAfterJumpOverRamp = "SpinAfterJumpOverRamp";
		public const string RideThroughCheckpoint = "RideThroughCheckpoint";
		public const string JumpThroughRingSpeed = "JumpThroughRingSpeed";
		public const string MagnetActive = "MagnetActive";
		public const string RideOnPlatforms = "RideOnPlatforms";
		public const string CoinsCollectedWhileDoubleCoinsIsActive = "CoinsCollectedWhileDoubleCoinsIsActive";
		public const string RideUnderPlatformWhileTouchingWater = "RideUnderPlatfowmWhileTouchingWater";
		public const string HeadStartUsed = "HeadStartUsed";
		public const string PointsScoredWhileTimeFreezeIsActive = "PointsScoredWhileTimeFreezeIsActive";
		public const string CoinsCollectedWithoutStumbling = "CoinsCollectedWithoutStumbling";
		public const string HitTree = "HitTree";
		public const string UpgradePowerupToLv2 = "UpgradePowerupToLv2";
		public const string UpgradePowerupToLv3 = "UpgradePowerupToLv3";
		public const string UseAContinue = "UseAContinue";

		/// <summary>
		/// This key is shorter than its field name, so anything matching on the raw string must use
		/// "SpinPerformed", not the field name.
		/// </summary>
		public const string SpinPerformedAfterRampJump = "SpinPerformed";


		public const string GreatUnderwaterYoyoSpinning = "GreatUnderwaterYoyoSpinning";
		public const string LegendarySpinTrick = "LegendarySpinTrick";
		public const string LegendaryUnderwaterYoyoSpinning = "LegendaryUnderwaterYoyoSpinning";

		public const string OpenGameStore = "OpenGameStore";


		public const string DoubleCoinActive = "DoubleCoinActive";
		public const string DoubleCoinDeactivated = "DoubleCoinDeactivated";
		
		/// <summary>
		/// These four are static fields rather than constants, so unlike the rest they are read at
		/// run time and cannot be used as switch case labels.
		/// </summary>
		public static string StumblingMovement = "StumblingMovement";
		
		public static string MagnetDeactivated = "MagnetDeactived";
		
		public static string TimeFreezeActive = "TimeFreezeActive";
		public static string TimeFreezeDeactivated = "TimeFreezeDeactivated";
		
		public const string LandedOnPlatform = "LandedOnPlatform";
		public const string LandedOutsidePlatform = "LandedOutsidePlatform";

		public const string MissionCompleted = "MissionCompleted";

		/// <summary>
		/// The achievement keys share the "Achievement." prefix, which keeps them apart from the
		/// plain event names above.
		/// </summary>
		public const string PointsMultiplierAchievement = "Achievement.PointsMultiplier";

		public const string HeartAchievement = "Achievement.Heart";

		public const string HeadstartAchievement = "Achievement.Headstart";

		public const string AllUpgradedAchievement = "Achievement.AllUpgraded";

		public const string AllCompletedAchievement = "Achievement.AllMissionsCompleted";
    }
}
