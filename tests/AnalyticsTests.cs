using System.Linq;
using UnityEngine;
using Xunit;

// SelveFenAnalytics through a played run: the game calls it where its events happen.
public class AnalyticsTests
{
	[Fact]
	public void PlayedRunReportsItsAnalytics()
	{
		TestGame.Boot(TestGame.TutorialPlayed);
		// The level-1 missions were done in earlier runs, so this run's game over raises the mission level.
		foreach (MissionDescription m in MissionDefinitionByLevel.Define().Where(m => m.difficultLevel == 1)) PlayerPrefs.SetFloat(m.GetPrefsKey(), m.missionTargetValue);
		TestGame.Send(Tags.GUIManager, "OnPlayButtonClicked");
		TestGame.Wait(7);

		// Jump, spin in the air while holding, land: one spin scored.
		foreach (string command in new[] { "tap", "wait 0.2", "hold", "wait 0.9", "release", "wait 0.6" }) Host.Commands.Run(command, null);
		Assert.Equal(1, PlayerPrefs.GetFloat("SELVEFEN_ANALYTICS_TOTAL_NUMBER_SPINS"));
		float spinPoints = PlayerPrefs.GetFloat("SELVEFEN_ANALYTICS_TOTAL_SPIN_POINTS");
		Assert.True(spinPoints > 0);

		// The run goes on until the level lays a power-up; it is put in the player's reach and taken.
		PowerUpBaseController powerUp = null;
		for (int i = 0; i < 240 && powerUp == null; i++)
		{
			TestGame.Wait(0.5f);
			powerUp = Object.FindObjectsOfType<PowerUpBaseController>().FirstOrDefault();
		}
		int created = PlayerPrefs.GetInt("SELVEFEN_ANALYTICS_TOTAL_POWER_UPS_CREATED");
		Assert.True(created > 0);
		powerUp.transform.position = GameManager.Instance.GetPlayer().transform.position;
		TestGame.Wait(0.2f);
		Assert.Equal(1, PlayerPrefs.GetInt("SELVEFEN_ANALYTICS_TOTAL_POWER_UPS_TAKEN"));

		TestGame.Send(Tags.Player_Controller, "OnPlayerCollidedWithBomb");
		TestGame.Wait(8);

		Assert.Equal("GameOver", TestGame.CurrentScreen());
		Assert.Equal(1, PlayerPrefs.GetInt("SELVEFEN_ANALYTICS_TOTAL_NUMBER_RUNS"));
		float points = PlayerPrefs.GetFloat("SELVEFEN_ANALYTICS_TOTAL_POINTS");
		Assert.True(points >= spinPoints);
		Assert.Contains("design game:spins:meanNumberSpinsInRun 1", GA.Events);
		Assert.Contains("design game:spins:maxSpinsPoints " + spinPoints, GA.Events);
		Assert.Contains("design game:powerUps:takenOnRun 1", GA.Events);
		Assert.Contains("design game:powerUps:lostRate " + ((created - 1) * 1f / created).ToString(System.Globalization.CultureInfo.InvariantCulture), GA.Events);
		Assert.Contains("design game:meanPointsScored:ByLv1 " + points, GA.Events);
		Assert.Equal(2, MissionManager.Instance.Level);
		Assert.Contains("design game:missions:levelUpToLv2 1", GA.Events);
	}
}
