/*
 * Each test boots the game through TestGame.Boot with a setup callback that seeds PlayerPrefs,
 * audio, phone music or culture, then checks the screen the boot lands on and what it stored. The
 * music and culture test puts the process-wide media state and UI culture back in a finally block,
 * because later tests in the same process would otherwise inherit them. The daily-reward test then
 * walks from the calendar to the congratulations and on to Home, sending the animation-end
 * messages and the back key in the order the screens expect.
 */
using System;
using System.Globalization;
using Assets.Storage;
using Microsoft.Xna.Framework.Media;
using UnityEngine;
using Xunit;

// Boot (job 1) and the daily reward (job 2), from the Splash scene as the host starts the game.
public class BootTests
{
	[Fact]
	public void BootsToHomeMutedWhileThePhonePlaysMusicInTheSystemLanguage()
	{
		// Saved so the finally block can restore the UI culture for the rest of the process.
		CultureInfo culture = CultureInfo.CurrentUICulture;
		try
		{
			// The setup must seed these values in the callback, since the boot reads them while it
			// starts.
			TestGame.Boot(() =>
			{
				PlayerPrefs.SetInt("AudioInit", 1);
				PlayerPrefs.Save();
				AudioListener.volume = 1;
				// With the phone's music already playing, the boot is expected to drop the
				// listener volume from 1 to 0 and store sound as disabled.
				MediaPlayer.Play();
				CultureInfo.CurrentUICulture = new CultureInfo("pt-BR");
			});
			Assert.Equal("Home", TestGame.CurrentScreen());
			Assert.True(UnityEngine.Object.FindObjectOfType<HomeCanvasController>().IsVisible);
			Assert.Equal(0f, AudioListener.volume);
			Assert.False(GameStorageManager.Instance.Settings.SoundEnabled);
			// Portuguese maps to "pt", which ships no texts: the English ones stay.
			Assert.Contains("LanguageManager: no texts for language 'pt'", string.Join("\n", EngineHost.Log));
			// The missing-language message may appear in the log, but neither the error nor the
			// exception counter may move.
			Assert.Equal(0, EngineHost.ErrorCount);
			Assert.Equal(0, EngineHost.ExceptionCount);
		}
		finally
		{
			// MediaPlayer.State is static and would otherwise stay Playing for the next test.
			MediaPlayer.Stop();
			CultureInfo.CurrentUICulture = culture;
		}
	}

	[Fact]
	public void SixthDayInARowGivesCoinsASecondChanceTheCalendarAndTheCongratulations()
	{
		// Read inside the setup, so the baseline is the stored balance before the daily reward is
		// added.
		int coins = 0;
		TestGame.Boot(() =>
		{
			coins = GameStorageManager.Instance.Player.Coins;
			// Stored as the decimal string of DateTime.ToBinary; exactly one day back makes this
			// launch the next day in a row.
			PlayerPrefs.SetString("lastDatePlayerStr", DateTime.Now.AddDays(-1).ToBinary().ToString());
			// Five earlier days plus this launch gives the 6 checked below.
			PlayerPrefs.SetInt("ActiveDaysInARow", 5);
			PlayerPrefs.Save();
		});
		Assert.Equal(coins + 100, GameStorageManager.Instance.Player.Coins);
		Assert.Equal(1, GameStorageManager.Instance.GetTotalItemCount(GameStore.GameStoreManager.StoreItemType.SecondChanceConsumable));
		Assert.Equal(6, PlayerPrefs.GetInt("ActiveDaysInARow"));
		CalendarCanvasController calendar = UnityEngine.Object.FindObjectOfType<CalendarCanvasController>();
		Assert.True(calendar.IsVisible);
		Assert.False(UnityEngine.Object.FindObjectOfType<HomeCanvasController>().IsVisible);

		// The calendar's animation ends (its animation event), then the back key goes on to the congratulations.
		calendar.GetComponentInChildren<CalendarAnimationController>().SendMessage("OnAnimationEnded");
		// The back key only moves on once the calendar's animation has ended.
		EngineHost.PressKey(KeyCode.Escape);
		TestGame.Wait(1);
		CongratulationsCanvasController congratulations = UnityEngine.Object.FindObjectOfType<CongratulationsCanvasController>();
		Assert.True(congratulations.IsVisible);
		Assert.False(calendar.IsVisible);

		// The gift's animation ends: Home.
		congratulations.GetComponentInChildren<CongratulationsAnimationController>().SendMessage("OnAnimationEnded");
		TestGame.Wait(1);
		Assert.False(congratulations.IsVisible);
		Assert.True(UnityEngine.Object.FindObjectOfType<HomeCanvasController>().IsVisible);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void LaunchWithinADayKeepsTheDateTheNextDayIsCountedFrom()
	{
		// Twelve hours back counts as the same day, so the boot must leave the stored string
		// exactly as it was.
		string lastDate = DateTime.Now.AddHours(-12).ToBinary().ToString();
		TestGame.Boot(() =>
		{
			PlayerPrefs.SetString("lastDatePlayerStr", lastDate);
			PlayerPrefs.Save();
		});
		Assert.Equal(lastDate, PlayerPrefs.GetString("lastDatePlayerStr"));
	}
}
