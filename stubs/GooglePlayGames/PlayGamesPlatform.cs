// Stand-in for the Google Play Games plug-in (GooglePlayGames, .BasicApi, .Native.PInvoke, and the Java API types
// that src/Com/Google/** names): no Play Games service here; Activate installs a local sign-in as Social.Active that
// signs in a local player and prints the reported scores and achievement progress.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform s_Instance;

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance { get { return s_Instance ?? (s_Instance = new PlayGamesPlatform()); } }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (s_Instance != null) { Log("InitializeInstance: already initialized"); return; }
            s_Instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            Instance.m_LocalUser.authenticated = true;
            Console.WriteLine("[PlayGames] activated: signed in as Local Player");
            return Instance;
        }

        readonly LocalPlayer m_LocalUser = new LocalPlayer();

        public ILocalUser localUser { get { return m_LocalUser; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!m_LocalUser.authenticated) { Log("ReportScore can only be called after authentication."); callback?.Invoke(false); return; }
            Console.WriteLine("[PlayGames] ReportScore " + board + " " + score);
            callback?.Invoke(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!m_LocalUser.authenticated) { Log("ReportProgress can only be called after authentication."); callback?.Invoke(false); return; }
            Console.WriteLine("[PlayGames] ReportProgress " + achievementID + " " + progress + "%" + (progress >= 100 ? " (unlocked)" : ""));
            callback?.Invoke(true);
        }

        public void ShowAchievementsUI() { Console.WriteLine("[PlayGames] ShowAchievementsUI"); }
        public void ShowLeaderboardUI() { Console.WriteLine("[PlayGames] ShowLeaderboardUI"); }

        static void Log(string msg) { if (DebugLogEnabled) Console.WriteLine("[PlayGames] " + msg); }

        internal static void ResetStandIn() { s_Instance = null; DebugLogEnabled = false; }

        sealed class LocalPlayer : ILocalUser
        {
            public bool authenticated { get; set; }
            public string userName { get { return authenticated ? "Local Player" : ""; } }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Console.WriteLine("[PlayGames] signed in as Local Player");
                callback?.Invoke(true);
            }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }

    /// <summary>The plug-in's status codes; src/GooglePlayGames/GooglePlayGamesInterfaces.cs only names the type.</summary>
    public enum CommonStatusCodes { }

    /// <summary>Player statistics as the plug-in hands them over; nothing in the game asks for them.</summary>
    public class PlayerStats { }
}

namespace GooglePlayGames.Native.PInvoke
{
    /// <summary>The native client's platform configuration; only named by src/GooglePlayGames/GooglePlayGamesInterfaces.cs.</summary>
    public class PlatformConfiguration { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    // Java API types that src/Com/Google/** names but nothing calls.
    public class Status { }

    public class PendingResult<R> { }

    public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
}
