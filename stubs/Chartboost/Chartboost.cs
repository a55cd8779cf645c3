// Stand-in for the Chartboost SDK (ChartboostSDK): no ad network here; caching the "more apps" page marks it cached for
// that location, showing it prints. (src/ChartboostSDK/CBEnums.cs holds the SDK's enums.)
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        CBLocation(string name) { Name = name; }
        public string Name { get; private set; }
        public override string ToString() { return Name; }
    }

    public class Chartboost : UnityEngine.MonoBehaviour
    {
        internal static readonly HashSet<string> s_CachedMoreApps = new HashSet<string>();

        public static bool hasMoreApps(CBLocation location) { return location != null && s_CachedMoreApps.Contains(location.Name); }

        public static void cacheMoreApps(CBLocation location)
        {
            if (location == null) return;
            s_CachedMoreApps.Add(location.Name);
            Console.WriteLine("[Chartboost] cacheMoreApps " + location.Name);
        }

        /// <summary>Shows the cached page; the SDK caches it again by itself afterwards, so it stays available.</summary>
        public static void showMoreApps(CBLocation location)
        {
            if (location == null) return;
            if (!hasMoreApps(location)) cacheMoreApps(location);
            Console.WriteLine("[Chartboost] showMoreApps " + location.Name);
        }

        internal static void ResetStandIn()
        {
            s_CachedMoreApps.Clear();
        }
    }
}
