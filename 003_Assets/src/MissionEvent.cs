/*
 * Holds a static table from event name to its mission wording: the localized template, the counted
 * noun with an optional plural, the default mission type and the in-progress template. Setup must
 * run before any lookup, because GetDescription reads the dictionary that Setup creates, and every
 * text is fetched from I18NManager at that moment. MissionFactory.Tracking copies CategoryType
 * from here as a mission's default type, and MissionDescriptionExtensions formats the stored
 * templates. The keys are the same strings that trackers pass to EventTracker.SetEvent and that
 * RunnerMission compares with incoming event names.
 */
using System.Collections.Generic;

public class MissionEvent
{
	/// <summary>
	/// Null until Setup runs, and keys are compared exactly, case included.
	/// </summary>
	private static Dictionary<string,MissionCategoryDescription> missionDescriptionByEvent;

	public static void Setup()
	{
		// Each call creates a new dictionary, so running Setup again rebuilds every entry with the
		// text values current at that time. The indexer assignments below overwrite rather than
		// throw if a key repeats.
		missionDescriptionByEvent = new Dictionary<string, MissionCategoryDescription>();

		// As a SingleEvent, RunnerMission replaces its value with each event's value instead of
		// adding, so the mission is met when one spin's points reach the target. The empty
		// RunningDescription makes the in-progress suffix empty.
		missionDescriptionByEvent["PointsInASpin"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.PointsInASpin"),
			DescriptionCount = I18NManager.languageManager.GetTextValue("Missions.DescriptionCount.Point"),
			CategoryType = MissionType.SingleEvent,
			RunningDescription = string.Empty
		};

		// Carries its own plural, which Describe uses for every count other than 1.
		missionDescriptionByEvent["BoxCrashed"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.BoxCrashed"),
			DescriptionCount = I18NManager.languageManager.GetTextValue("Missions.DescriptionCount.WoodenBox"),
			DescriptionCountPlural = I18NManager.languageManager.GetTextValue("Missions.DescriptionCountPlural.WoodenBox")
		};
		// No plural is given, so Describe appends "s" to the counted noun: a target of 5 gives "5
		// " + Coin text + "s".
		missionDescriptionByEvent["CoinsCollected"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.CoinsCollected"),
			DescriptionCount = I18NManager.languageManager.GetTextValue("Missions.DescriptionCount.Coin")
		};
		missionDescriptionByEvent["CoinsCollectedWhileDoubleCoinsIsActive"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.CoinsCollectedWhileDoubleCoinsIsActive"),
			DescriptionCount = I18NManager.languageManager.GetTextValue("Missions.DescriptionCount.Coin")
		};
		missionDescriptionByEvent["CoinsCollectedWhileMagnetIsActive"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.CoinsCollectedWhileMagnetIsActive"),
			DescriptionCount = I18NManager.languageManager.GetTextValue("Missions.DescriptionCount.Coin")
		};
		// RunnerMission treats VariableSingleEvent like SingleEvent, so each event overwrites the
		// value instead of accumulating it.
		missionDescriptionByEvent["CoinsCollectedWithoutStumbling"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.CoinsCollectedWithoutStumbling"),
			DescriptionCount = I18NManager.languageManager.GetTextValue("Missions.DescriptionCount.Coin"),
			CategoryType = MissionType.VariableSingleEvent
		};
		missionDescriptionByEvent["HeadStartUsed"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.HeadStartUsed"),
			CategoryType = MissionType.SingleEvent,
			RunningDescription = string.Empty
		};
		// ObjectTrackerManager raises this with value 1, once per distinct tree hit in a row.
		missionDescriptionByEvent["HitTree"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.HitTree"),
			DescriptionCount = I18NManager.languageManager.GetTextValue("Missions.DescriptionCount.Tree")
		};
		missionDescriptionByEvent["JumpOverCheckpoint"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.JumpOverCheckpoint"),
			DescriptionCount = I18NManager.languageManager.GetTextValue("Missions.DescriptionCount.Checkpoint")
		};
		missionDescriptionByEvent["JumpOverIsland"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.JumpOverIsland"),
			DescriptionCount = I18NManager.languageManager.GetTextValue("Missions.DescriptionCount.Island")
		};
		missionDescriptionByEvent["JumpOverRamp"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.JumpOverRamp"),
			DescriptionCount = I18NManager.languageManager.GetTextValue("Missions.DescriptionCount.RampJump")
		};
		// The description text is read from the JumpOverCheckpoint key; only the counted noun
		// differs from that entry.
		missionDescriptionByEvent["JumpOverSandBanks"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.JumpOverCheckpoint"),
			DescriptionCount = I18NManager.languageManager.GetTextValue("Missions.DescriptionCount.SandBank")
		};
		// Likewise shares the JumpOverIsland text, counted in SpeedRing units.
		missionDescriptionByEvent["JumpThroughRingSpeed"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.JumpOverIsland"),
			DescriptionCount = I18NManager.languageManager.GetTextValue("Missions.DescriptionCount.SpeedRing")
		};
		missionDescriptionByEvent["PointsInASpinAfterRampJump"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.PointsInASpinAfterRampJump"),
			DescriptionCount = I18NManager.languageManager.GetTextValue("Missions.DescriptionCount.Point")
		};
		missionDescriptionByEvent["PointsScored"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.PointsScored"),
			DescriptionCount = I18NManager.languageManager.GetTextValue("Missions.DescriptionCount.Point")
		};
		missionDescriptionByEvent["PointsScoredWhileTimeFreezeIsActive"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.PointsScoredWhileTimeFreezeIsActive"),
			DescriptionCount = I18NManager.languageManager.GetTextValue("Missions.DescriptionCount.Point")
		};
		// RideOnPlatformTracker raises this with value 1 each time a clean ride over one platform
		// ends.
		missionDescriptionByEvent["RideOnPlatforms"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.RideOnPlatforms"),
			DescriptionCount = I18NManager.languageManager.GetTextValue("Missions.DescriptionCount.Platform")
		};
		missionDescriptionByEvent["RideThroughCheckpoint"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.RideThroughCheckpoint"),
			DescriptionCount = I18NManager.languageManager.GetTextValue("Missions.DescriptionCount.Checkpoint")
		};
		// The key keeps this spelling because RideUnderPlatformTracker raises exactly this string.
		// The text key below is spelled differently, so the two are not interchangeable.
		missionDescriptionByEvent["RideUnderPlatfowmWhileTouchingWater"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.RideUnderPlatformWhileTouchingWater"),
			DescriptionCount = I18NManager.languageManager.GetTextValue("Missions.DescriptionCount.Platform")
		};
		// SpinAfterJumpOverRampTracker raises this with value 1, so as a SingleEvent a target of 1
		// is met by a single such event.
		missionDescriptionByEvent["SpinAfterJumpOverRamp"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.SpinAfterJumpOverRamp"),
			CategoryType = MissionType.SingleEvent,
			RunningDescription = string.Empty
		};
		missionDescriptionByEvent["UpgradePowerupToLv2"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.UpgradePowerupToLv2"),
			CategoryType = MissionType.SingleEvent,
			RunningDescription = string.Empty
		};
		missionDescriptionByEvent["UpgradePowerupToLv3"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.UpgradePowerupToLv3"),
			CategoryType = MissionType.SingleEvent,
			RunningDescription = string.Empty
		};
		// Counted in Time units, so a target of 3 reads "3 " + Time text + "s".
		missionDescriptionByEvent["UseAContinue"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.UseAContinue"),
			DescriptionCount = I18NManager.languageManager.GetTextValue("Missions.DescriptionCount.Time")
		};

		// Shares the SpinAfterJumpOverRamp text while being tracked under its own event name.
		missionDescriptionByEvent["SpinPerformed"] =  new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.SpinAfterJumpOverRamp"),
			CategoryType = MissionType.SingleEvent,
			RunningDescription = string.Empty
		};
		missionDescriptionByEvent["GreatUnderwaterYoyoSpinning"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.GreatUnderwaterYoyoSpinning"),
			CategoryType = MissionType.SingleEvent,
			RunningDescription = string.Empty
		};
		missionDescriptionByEvent["LegendarySpinTrick"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.LegendarySpinTrick"),
			CategoryType = MissionType.SingleEvent,
			RunningDescription = string.Empty
		};
		// The only entry here with an explicit SingleRun type. Its empty plural behaves like a
		// missing one in Describe.
		missionDescriptionByEvent["LegendaryUnderwaterYoyoSpinning"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.LegendaryUnderwaterYoyoSpinning"),
			DescriptionCountPlural = string.Empty,
			CategoryType = MissionType.SingleRun,
			RunningDescription = string.Empty
		};

		missionDescriptionByEvent["OpenGameStore"] = new MissionCategoryDescription() {
			Description = I18NManager.languageManager.GetTextValue("Missions.Description.OpenGameStore"),
			RunningDescription = string.Empty,
			CategoryType = MissionType.SingleEvent
		};
	}


	/// <summary>
	/// Unknown names yield a fresh default instance that is not stored, so any edits to it are
	/// lost. A null name makes ContainsKey throw, and calling this before Setup fails on the null
	/// dictionary.
	/// </summary>
	public static MissionCategoryDescription GetDescription(string eventTracker)
	{
		if (missionDescriptionByEvent.ContainsKey(eventTracker))
			return missionDescriptionByEvent[eventTracker];

		return new MissionCategoryDescription();
	}

}
