/*
 * Builds the fixed list of missions, three per level for levels 1 to 24, 72 in all. Each entry
 * runs the same builder chain: Level(n) picks the level, Tracking names the event to watch, Target
 * sets the goal, InMultipleRuns marks goals that add up across runs, and CreateMission finishes
 * the entry. The tracked names are event names such as JumpOverSandBanks, JumpOverIsland and
 * JumpOverRamp, which the trackers in this document set, and JumpThroughRingSpeed, which
 * SpeedRingManeuver is bound to. The list is grouped by level in ascending order, and the numbered
 * block comments mark where each level begins.
 */
using UnityEngine;
/// <summary>
/// Holds no state; it only produces the mission table.
/// </summary>
public class MissionDefinitionByLevel
{
	/// <summary>
	/// A new array is built on every call, so callers can keep or change the result without
	/// affecting later calls. To add or move a mission, place its line inside the block for its
	/// level and pass that level to Level. Some entries, such as OpenGameStore, HeadStartUsed and
	/// UseAContinue, call no Target, while UpgradePowerupToLv3 passes Target(1) explicitly. The
	/// same event can appear in both forms at one level: at level 7, PointsScored needs 14000 in a
	/// single run and 230000 summed over several runs.
	/// </summary>
	public static MissionDescription[] Define()
	{
		// Array order follows level order, for example level 1 entries first and the level 24
		// upgrade last. Single-run PointsScored targets rise through the levels, from 14000 at
		// level 7 to 250000 at level 14 and 430000 at level 24. Multi-run targets grow faster,
		// reaching 2000000 at level 23. Repeated events at later levels, such as JumpOverSandBanks
		// (12 over several runs at level 5, then 15 in one run at level 13), are separate
		// missions, not updates of one.
		return new []
		{
			/*1*/
			MissionFactory.Level(1).Tracking ("OpenGameStore").CreateMission(),
			MissionFactory.Level(1).Tracking ("PointsInASpin").Target(150).CreateMission(),
			MissionFactory.Level(1).Tracking ("PointsScored").Target(10000).InMultipleRuns().CreateMission(),
			/*2*/
			MissionFactory.Level(2).Tracking ("CoinsCollected").Target(250).CreateMission(),
			MissionFactory.Level(2).Tracking ("HeadStartUsed").CreateMission(),
			MissionFactory.Level(2).Tracking ("BoxCrashed").Target(100).InMultipleRuns().CreateMission(),
			/*3*/
			MissionFactory.Level(3).Tracking ("RideThroughCheckpoint").Target(12).InMultipleRuns().CreateMission(),
			MissionFactory.Level(3).Tracking ("PointsInASpin").Target(450).CreateMission(),
			MissionFactory.Level(3).Tracking ("CoinsCollectedWhileMagnetIsActive").Target(100).InMultipleRuns().CreateMission(),
			/*4*/
			MissionFactory.Level(4).Tracking ("JumpThroughRingSpeed").Target(30).InMultipleRuns().CreateMission(),
			MissionFactory.Level(4).Tracking ("GreatUnderwaterYoyoSpinning").CreateMission(),
			MissionFactory.Level(4).Tracking ("PointsScored").Target(30000).InMultipleRuns().CreateMission(),
			/*5*/
			MissionFactory.Level(5).Tracking ("LegendarySpinTrick").CreateMission(),
			MissionFactory.Level(5).Tracking ("CoinsCollectedWhileDoubleCoinsIsActive").Target(80).InMultipleRuns().CreateMission(),
			MissionFactory.Level(5).Tracking ("JumpOverSandBanks").Target(12).InMultipleRuns().CreateMission(),
			/*6*/
			MissionFactory.Level(6).Tracking ("PointsScoredWhileTimeFreezeIsActive").Target(100).InMultipleRuns().CreateMission(),
			MissionFactory.Level(6).Tracking ("CoinsCollectedWithoutStumbling").Target(120).CreateMission(),
			MissionFactory.Level(6).Tracking ("CoinsCollected").Target(750).InMultipleRuns().CreateMission(),
			/*7*/
			MissionFactory.Level(7).Tracking ("LegendaryUnderwaterYoyoSpinning").Target(2).CreateMission(),
			MissionFactory.Level(7).Tracking ("PointsScored").Target(14000).CreateMission(),
			MissionFactory.Level(7).Tracking ("PointsScored").Target(230000).InMultipleRuns().CreateMission(),
			/*8*/
			MissionFactory.Level(8).Tracking ("CoinsCollected").Target(350).CreateMission(),
			MissionFactory.Level(8).Tracking ("PointsInASpin").Target(1600).CreateMission(),
			MissionFactory.Level(8).Tracking ("RideThroughCheckpoint").Target(12).CreateMission(),
			/*9*/
			MissionFactory.Level(9).Tracking ("BoxCrashed").Target(150).CreateMission(),
			MissionFactory.Level(9).Tracking ("CoinsCollected").Target(400).CreateMission(),
			MissionFactory.Level(9).Tracking ("LegendaryUnderwaterYoyoSpinning").Target(3).CreateMission(),
			/*10*/
			MissionFactory.Level(10).Tracking ("UseAContinue").CreateMission(),
			MissionFactory.Level(10).Tracking ("PointsScored").Target(210000).InMultipleRuns().CreateMission(),
			MissionFactory.Level(10).Tracking ("CoinsCollected").Target(1500).InMultipleRuns().CreateMission(),
			/*11*/
			MissionFactory.Level(11).Tracking ("JumpThroughRingSpeed").Target(10).CreateMission(),
			MissionFactory.Level(11).Tracking ("JumpOverRamp").Target(5).CreateMission(),
			MissionFactory.Level(11).Tracking ("LegendaryUnderwaterYoyoSpinning").Target(5).CreateMission(),
			/*12*/
			MissionFactory.Level(12).Tracking ("PointsScoredWhileTimeFreezeIsActive").Target(20000).CreateMission(),
			MissionFactory.Level(12).Tracking ("CoinsCollectedWithoutStumbling").Target(300).CreateMission(),
			MissionFactory.Level(12).Tracking ("RideUnderPlatfowmWhileTouchingWater").Target(25).CreateMission(),
			/*13*/
			MissionFactory.Level(13).Tracking ("CoinsCollectedWhileDoubleCoinsIsActive").Target(100).CreateMission(),
			MissionFactory.Level(13).Tracking ("JumpOverSandBanks").Target(15).CreateMission(),
			MissionFactory.Level(13).Tracking ("PointsInASpin").Target(18000).CreateMission(),
			/*14*/
			MissionFactory.Level(14).Tracking ("PointsScored").Target(250000).CreateMission(),
			MissionFactory.Level(14).Tracking ("CoinsCollected").Target(500).CreateMission(),
			MissionFactory.Level(14).Tracking ("RideThroughCheckpoint").Target(12).CreateMission(),
			/*15*/
			MissionFactory.Level(15).Tracking ("PointsScored").Target(600000).InMultipleRuns().CreateMission(),
			MissionFactory.Level(15).Tracking ("JumpOverCheckpoint").Target(3).CreateMission(),
			MissionFactory.Level(15).Tracking ("CoinsCollectedWhileMagnetIsActive").Target(120).CreateMission(),
			/*16*/
			MissionFactory.Level(16).Tracking ("RideOnPlatforms").Target(40).CreateMission(),
			MissionFactory.Level(16).Tracking ("BoxCrashed").Target(25).CreateMission(),
			MissionFactory.Level(16).Tracking ("JumpThroughRingSpeed").Target(14).CreateMission(),
			/*17*/
			MissionFactory.Level(17).Tracking ("PointsInASpinAfterRampJump").Target(3400).CreateMission(),
			MissionFactory.Level(17).Tracking ("PointsScoredWhileTimeFreezeIsActive").Target(60000).CreateMission(),
			MissionFactory.Level(17).Tracking ("PointsScored").Target(1000000).InMultipleRuns().CreateMission(),
			/*18*/
			MissionFactory.Level(18).Tracking ("JumpOverIsland").Target(5).CreateMission(),
			MissionFactory.Level(18).Tracking ("JumpOverRamp").Target(7).CreateMission(),
			MissionFactory.Level(18).Tracking ("HitTree").Target(8).CreateMission(),
			/*19*/
			MissionFactory.Level(19).Tracking ("CoinsCollectedWithoutStumbling").Target(450).CreateMission(),
			MissionFactory.Level(19).Tracking ("RideUnderPlatfowmWhileTouchingWater").Target(50).CreateMission(),
			MissionFactory.Level(19).Tracking ("CoinsCollectedWhileDoubleCoinsIsActive").Target(190).CreateMission(),
			/*20*/
			MissionFactory.Level(20).Tracking ("PointsScored").Target(360000).CreateMission(),
			MissionFactory.Level(20).Tracking ("CoinsCollected").Target(550).CreateMission(),
			MissionFactory.Level(20).Tracking ("UpgradePowerupToLv2").CreateMission(),
			/*21*/
			MissionFactory.Level(21).Tracking ("PointsInASpin").Target(4200).CreateMission(),
			MissionFactory.Level(21).Tracking ("CoinsCollected").Target(2500).InMultipleRuns().CreateMission(),
			MissionFactory.Level(21).Tracking ("HitTree").Target(35).CreateMission(),
			/*22*/
			MissionFactory.Level(22).Tracking ("CoinsCollected").Target(600).CreateMission(),
			MissionFactory.Level(22).Tracking ("PointsScored").Target(396000).CreateMission(),
			MissionFactory.Level(22).Tracking ("JumpOverSandBanks").Target(10).CreateMission(),
			/*23*/
			MissionFactory.Level(23).Tracking ("PointsScoredWhileTimeFreezeIsActive").Target(1000).CreateMission(),
			MissionFactory.Level(23).Tracking ("CoinsCollected").Target(15000).InMultipleRuns().CreateMission(),
			MissionFactory.Level(23).Tracking ("PointsScored").Target(2000000).InMultipleRuns().CreateMission(),
			/*24*/
			MissionFactory.Level(24).Tracking ("PointsScored").Target(430000).CreateMission(),
			MissionFactory.Level(24).Tracking ("BoxCrashed").Target(350).InMultipleRuns().CreateMission(),
			MissionFactory.Level(24).Tracking ("UpgradePowerupToLv3").Target(1).CreateMission()
 		};
	}
}
