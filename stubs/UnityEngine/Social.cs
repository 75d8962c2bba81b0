// Stand-in for Unity's UnityEngine.Social and UnityEngine.SocialPlatforms(.Impl) (the engine is not rebuilt): the active social platform and its local user.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Social.Active starts as a Local platform and forwards each static call to it;
    /// LocalUser.Authenticate hands itself to whichever platform is active then, and SetSignedIn,
    /// which Unity's LocalUser lacks, lets that platform record the result.
    /// </summary>
    public static class Social
    {
        static SocialPlatforms.ISocialPlatform active;
        public static SocialPlatforms.ISocialPlatform Active
        {
            get => active ??= new SocialPlatforms.Local();
            set => active = value;
        }
        public static SocialPlatforms.ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        string userName { get; }
        string id { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void Authenticate(ILocalUser user, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    // The platform before any service is activated: there is no service, so every call answers false.
    public class Local : ISocialPlatform
    {
        readonly Impl.LocalUser user = new Impl.LocalUser();
        public ILocalUser localUser => user;
        public void Authenticate(ILocalUser u, Action<bool> callback) => callback?.Invoke(false);
        public void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(false);
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback?.Invoke(false);
        public void ShowAchievementsUI() { }
        public void ShowLeaderboardUI() { }
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    // The player on this device; signing in is the active platform's work.
    public class LocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }
        public string userName { get; private set; } = "";
        public string id { get; private set; } = "0";

        public void Authenticate(Action<bool> callback) => Social.Active.Authenticate(this, callback);

        public void SetSignedIn(bool signedIn, string name, string userId)
        {
            authenticated = signedIn;
            userName = name;
            id = userId;
        }
    }
}
