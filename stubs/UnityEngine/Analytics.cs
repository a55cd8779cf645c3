// Stand-in for Unity Analytics (UnityEngine.Analytics), a server: each event is printed with its data and kept in
// memory (readable by tests) instead of being sent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    public static class Analytics
    {
        internal static readonly List<(string name, Dictionary<string, object> data)> s_Events = new List<(string, Dictionary<string, object>)>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            if (string.IsNullOrEmpty(customEventName)) return AnalyticsResult.InvalidData;
            var data = eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData);
            s_Events.Add((customEventName, data));
            Console.WriteLine("[Analytics] " + customEventName + " {" + string.Join(", ", data.Select(kv => kv.Key + "=" + Format(kv.Value))) + "}");
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
        {
            var data = new Dictionary<string, object>
            {
                ["productId"] = productId, ["amount"] = amount, ["currency"] = currency,
                ["receipt"] = receiptPurchaseData, ["signature"] = signature,
            };
            s_Events.Add(("transaction", data));
            Console.WriteLine("[Analytics] transaction " + productId + " " + amount.ToString(CultureInfo.InvariantCulture) + " " + currency
                + (receiptPurchaseData != null ? " with receipt" : "") + (signature != null ? " and signature" : ""));
            return AnalyticsResult.Ok;
        }

        static string Format(object v)
        {
            return v == null ? "null" : v is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : v.ToString();
        }

        internal static void ResetStandIn() { s_Events.Clear(); }
    }
}
