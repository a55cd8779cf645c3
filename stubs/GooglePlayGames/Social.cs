// Stand-in for the engine's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): the platform calls go to
// Social.Active, which is the engine's local platform (a local player signs in; nothing is reported) until a
// plug-in such as PlayGamesPlatform.Activate installs itself.
using System;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Unity's IUserProfile also exposes id, isFriend, state and image, but this stub has only
    /// userName.
    /// </summary>
    public interface IUserProfile
    {
        string userName { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    /// <summary>
    /// Unity's ISocialPlatform also declares loading users, scores and achievements and creating
    /// leaderboards, but this stub keeps only score and progress reports and the two built-in
    /// views.
    /// </summary>
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    /// <summary>What Social.Active is before any platform is activated: a local player signs in, nothing is reported.</summary>
    internal sealed class LocalSocialPlatform : ISocialPlatform, ILocalUser
    {
        public ILocalUser localUser { get { return this; } }
        public string userName { get { return authenticated ? "Local Player" : ""; } }
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Console.WriteLine("[Social] Authenticate: signed in as the local player");
            callback?.Invoke(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("[Social] ReportScore " + board + " " + score + ": no social platform is active");
            callback?.Invoke(false);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("[Social] ReportProgress " + achievementID + " " + progress + ": no social platform is active");
            callback?.Invoke(false);
        }

        public void ShowAchievementsUI() { Console.WriteLine("[Social] ShowAchievementsUI: no social platform is active"); }
        public void ShowLeaderboardUI() { Console.WriteLine("[Social] ShowLeaderboardUI: no social platform is active"); }
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        static ISocialPlatform s_Active;

        public static ISocialPlatform Active
        {
            get { return s_Active ?? (s_Active = new LocalSocialPlatform()); }
            set { s_Active = value; }
        }

        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }

        internal static void ResetStandIn() { s_Active = null; }
    }
}
