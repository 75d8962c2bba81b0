// Stand-in for the Google Play Games plug-in (outside code, not rebuilt): the sign-in service behind UnityEngine.Social; records what it is sent.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        // Test switch: when true the service refuses every sign-in (the host sets it from PLAY_GAMES_REFUSE_SIGN_IN=1).
        public static bool RefuseSignIn = Environment.GetEnvironmentVariable("PLAY_GAMES_REFUSE_SIGN_IN") == "1";
        // What the game sent, in order.
        public static readonly List<(string board, long score)> ReportedScores = new List<(string, long)>();
        public static readonly List<(string achievement, double progress)> ReportedProgress = new List<(string, double)>();
        public static readonly List<(string achievement, int steps)> IncrementedAchievements = new List<(string, int)>();
        public static readonly List<string> ShownUIs = new List<string>(); // "Leaderboard", "Achievements"

        public static bool DebugLogEnabled;
        static PlayGamesPlatform instance;
        public static PlayGamesPlatform Instance => instance ??= new PlayGamesPlatform();

        readonly LocalUser user = new LocalUser();

        // The configuration has no settings the game uses; a new instance starts signed out.
        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => user;

        public void Authenticate(ILocalUser u, Action<bool> callback)
        {
            bool ok = !RefuseSignIn;
            user.SetSignedIn(ok, ok ? "Player" : "", ok ? "g01" : "0");
            if (DebugLogEnabled) Debug.Log("PlayGamesPlatform: sign-in " + (ok ? "succeeded" : "refused"));
            // Here the callback runs at once, inside Authenticate. The real plug-in answers later,
            // once its sign-in flow ends.
            callback?.Invoke(ok);
        }

        public void SignOut() => user.SetSignedIn(false, "", "0");

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated) ReportedScores.Add((board, score));
            callback?.Invoke(user.authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated) ReportedProgress.Add((achievementID, progress));
            callback?.Invoke(user.authenticated);
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            if (user.authenticated) IncrementedAchievements.Add((achievementID, steps));
            callback?.Invoke(user.authenticated);
        }

        public void ShowAchievementsUI() { if (user.authenticated) ShownUIs.Add("Achievements"); }
        public void ShowLeaderboardUI() { if (user.authenticated) ShownUIs.Add("Leaderboard"); }
    }
}
