// Stand-in for the Google Play Games plug-in (GooglePlayGames, .BasicApi, .Native.PInvoke, and the Java API types
// that src/Com/Google/** names): no Play Games service here; Activate installs a local sign-in as Social.Active that
// signs in a local player and keeps the reported scores and achievement progress in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform s_Instance;

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance { get { return s_Instance ?? (s_Instance = new PlayGamesPlatform(PlayGamesClientConfiguration.DefaultConfiguration)); } }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (s_Instance != null) { Log("InitializeInstance: already initialized"); return; }
            s_Instance = new PlayGamesPlatform(configuration);
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            Instance.m_LocalUser.authenticated = true;
            Console.WriteLine("[PlayGames] activated: signed in as Local Player");
            return Instance;
        }

        readonly LocalPlayer m_LocalUser = new LocalPlayer();
        internal readonly PlayGamesClientConfiguration m_Configuration;
        /// <summary>Best score reported per leaderboard id, and progress (percent) per achievement id.</summary>
        internal readonly Dictionary<string, long> m_Scores = new Dictionary<string, long>();
        internal readonly Dictionary<string, double> m_Achievements = new Dictionary<string, double>();
        internal int m_AchievementsUIShown, m_LeaderboardUIShown;

        internal PlayGamesPlatform(PlayGamesClientConfiguration configuration) { m_Configuration = configuration; }

        public ILocalUser localUser { get { return m_LocalUser; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!m_LocalUser.authenticated) { Log("ReportScore can only be called after authentication."); callback?.Invoke(false); return; }
            if (!m_Scores.TryGetValue(board, out long best) || score > best) m_Scores[board] = score;
            Console.WriteLine("[PlayGames] ReportScore " + board + " " + score + " (best " + m_Scores[board] + ")");
            callback?.Invoke(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!m_LocalUser.authenticated) { Log("ReportProgress can only be called after authentication."); callback?.Invoke(false); return; }
            if (!m_Achievements.TryGetValue(achievementID, out double had) || progress > had) m_Achievements[achievementID] = progress;
            Console.WriteLine("[PlayGames] ReportProgress " + achievementID + " " + progress + "%" + (m_Achievements[achievementID] >= 100 ? " (unlocked)" : ""));
            callback?.Invoke(true);
        }

        public void ShowAchievementsUI()
        {
            m_AchievementsUIShown++;
            Console.WriteLine("[PlayGames] ShowAchievementsUI: " + m_Achievements.Count + " achievements reported");
        }

        public void ShowLeaderboardUI()
        {
            m_LeaderboardUIShown++;
            Console.WriteLine("[PlayGames] ShowLeaderboardUI: " + m_Scores.Count + " leaderboards reported");
        }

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
        internal static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }

    public enum CommonStatusCodes
    {
        SuccessCached = -1, Success = 0, ServiceMissing = 1, ServiceVersionUpdateRequired = 2, ServiceDisabled = 3,
        SignInRequired = 4, InvalidAccount = 5, ResolutionRequired = 6, NetworkError = 7, InternalError = 8,
        DeveloperError = 10, Error = 13, Interrupted = 14, Timeout = 15, Canceled = 16,
    }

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
