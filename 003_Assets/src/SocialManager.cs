/*
 * Wraps Google Play Games sign-in, sign-out, leaderboard and achievement reporting in static
 * methods. Initialize activates the platform and tries an automatic sign-in, which runs only while
 * the AutomaticSignInActivated preference is 1, its default. A successful sign-in sets the
 * preference to 1, while signing out or declining the retry sets it to 0.
 */
using UnityEngine;
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames;

public class SocialManager {

	public const string AutomaticSignInKey = "AutomaticSignInActivated";

	/// <summary>
	/// Set by the SignIn callback and cleared by SignOut; every reporting call below does nothing while it is false.
	/// </summary>
	public static bool Authenticated = false;
	public static string currentLeaderboardId = string.Empty;

	public static void Initialize(MonoBehaviour mb, Action onSignIn = null) {
		if (Authenticated) {
			if (onSignIn != null) {
				onSignIn();
			}
			return;
		}

		// This is the leaderboard that ShareScore reports to.
		currentLeaderboardId = "YOUR_LEADERBOARD_ID";

		if (!Authenticated) {
			// instantiate global configuration
			PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
 
			// initialize Game Services
			PlayGamesPlatform.InitializeInstance(config);
			PlayGamesPlatform.DebugLogEnabled = true;
			PlayGamesPlatform.Activate();
		}
		 
		// Runs after every automatic sign-in attempt: runs the callback once signed in, else shows
		// the retry prompt, whose "Try again" signs in again; "No, Thanks" turns automatic sign-in off.
		Action noAuthentication = null;
		noAuthentication = () => {
			if (Authenticated) {
				if (onSignIn != null) {
					onSignIn();
				}
				return;
			}
			// The prompt request is broadcast to mb's GameObject and its children, so one of them
			// must handle OnRequiredMessageBox.
			mb.BroadcastMessage("OnRequiredMessageBox", new MessageBoxData() {
				message = "Failed to sign in into Google Play Games. Check your connection and try again!",
	            isUsing2Buttons = true,
	            button1Name = "Try again",
	            button2Name = "No, Thanks",
	            callbackButton1 = () => {
					SignIn(noAuthentication);
	            },
	            callbackButton2 = () => {
	                PlayerPrefs.SetInt(AutomaticSignInKey, 0);
	            }
	           });
		};
		// With automatic sign-in turned off, nothing happens here and onSignIn does not run.
		AutomaticSignIn(noAuthentication);
	}
	
	public static void AutomaticSignIn(Action callback = null) {
		bool isAutomaticSignInActive = PlayerPrefs.GetInt(AutomaticSignInKey, 1) == 1;
		GameUtil.LogWarning("SocialManager::AutomaticSignIn - Automatic Sign active: " + isAutomaticSignInActive);
		if (isAutomaticSignInActive) {
			SignIn(callback);
		}
	}
	
	public static void SignIn(Action callback = null) {
		Social.localUser.Authenticate((bool success) => {
			GameUtil.Log("SocialManager::SignIn - result: " + success);
			Authenticated = success;
			
			// Success turns automatic sign-in back on, for example after a manual retry.
			if (success) {
				PlayerPrefs.SetInt(AutomaticSignInKey, 1);
			}
	 
			// Runs whether or not sign-in succeeded, so callers check Authenticated.
			if (callback != null) {
				callback();
			}
		});
	}
	
	public static void SignOut(Action callback = null) {
		GameUtil.Log("SocialManager::SignOut ");
		// Signing out when not authenticated does nothing and the callback never runs.
		if (Authenticated) {
			PlayGamesPlatform.Instance.SignOut();
			Authenticated = false;
			GameUtil.Log("SocialManager::SignOut - Success");
			// Turned off so that the next Initialize does not sign in again automatically.
			PlayerPrefs.SetInt(AutomaticSignInKey, 0);
			if (callback != null) {
				callback();
			}
		}
	}
	
	public static void ShareScore(int score) {
		if (Authenticated) {
			Social.ReportScore(score, currentLeaderboardId, (bool success) => {
				GameUtil.Log("SocialManager::ShareScore - result: " + success);
			});
		}
	}
	
	public static void ShowLeaderBoardUI() {
		if (Authenticated) {
			GameUtil.Log("SocialManager::ShowLeaderBoardUI ");
			Social.ShowLeaderboardUI();
		}
	}
	
	public static void ShowAchievementsUI() {
		if (Authenticated) {
			GameUtil.Log("SocialManager::ShowAchievementsUI ");
			Social.ShowAchievementsUI();
		}
	}
	
	public static void OnIncrementalAchievementCompleted(string googlePlayId, int incrementalValue) {
		if (Authenticated) {
			GameUtil.Log("SocialManager::OnIncrementalAchievementCompleted");
			// Adds incrementalValue steps to the achievement's progress.
			PlayGamesPlatform.Instance.IncrementAchievement(googlePlayId, incrementalValue, (bool success) => {
				Debug.Log("SocialManager::OnIncrementalAchievementCompleted - result: " + success);
			});
		}
	}
	
	public static void OnAchievementCompleted(AchievementDescription achievement) {
		OnAchievementCompleted(achievement.StoreId());
	}
	
	public static void OnAchievementCompleted(string achievementId) {
		if (Authenticated) {
			GameUtil.Log("SocialManager::OnAchievementCompleted");
			// Progress of 100 marks the achievement as unlocked.
			Social.ReportProgress(achievementId, 100.0f, (bool success) => {
			});
		}
	}
}
