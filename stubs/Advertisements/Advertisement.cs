// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): no ad network here; Initialize marks the SDK ready,
// Show prints the placement and reports at once that the ad was watched to the end.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        internal static readonly List<string> s_Shown = new List<string>();
        internal static string s_GameId;

        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get; private set; }
        public static bool isShowing { get { return false; } }
        internal static bool s_TestMode;

        public static void Initialize(string gameId) { Initialize(gameId, false); }

        public static void Initialize(string gameId, bool testMode)
        {
            s_GameId = gameId;
            s_TestMode = testMode;
            isInitialized = true;
            Console.WriteLine("[Ads] Initialize gameId=" + gameId + (testMode ? " (test mode)" : ""));
        }
        public static bool IsReady(string placementId) { return isInitialized; }

        public static void Show(string placementId, ShowOptions options)
        {
            string placement = placementId ?? "(default placement)";
            if (!IsReady(placementId))
            {
                Console.WriteLine("[Ads] Show " + placement + ": not ready");
                options?.resultCallback?.Invoke(ShowResult.Failed);
                return;
            }
            s_Shown.Add(placement);
            Console.WriteLine("[Ads] Show " + placement + ": finished");
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }

        internal static void ResetStandIn()
        {
            isInitialized = false;
            s_TestMode = false;
            s_GameId = null;
            s_Shown.Clear();
        }
    }
}
