// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): no ad network here; Initialize marks the SDK ready,
// Show prints the placement and reports at once that the ad was watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get; private set; }
        public static bool isShowing { get { return false; } }

        public static void Initialize(string gameId)
        {
            isInitialized = true;
            Console.WriteLine("[Ads] Initialize gameId=" + gameId);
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
            Console.WriteLine("[Ads] Show " + placement + ": finished");
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }

        internal static void ResetStandIn()
        {
            isInitialized = false;
        }
    }
}
