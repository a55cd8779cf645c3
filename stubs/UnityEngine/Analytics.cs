// Stand-in for Unity Analytics (UnityEngine.Analytics), a server: each event is printed with its data instead of
// being sent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Analytics
{
    /// <summary>
    /// Unity's AnalyticsResult has more members, such as NotInitialized and TooManyItems; here only
    /// Ok and InvalidData exist, so InvalidData's underlying value differs too.
    /// </summary>
    public enum AnalyticsResult { Ok, InvalidData }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            if (string.IsNullOrEmpty(customEventName)) return AnalyticsResult.InvalidData;
            var data = eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData);
            Console.WriteLine("[Analytics] " + customEventName + " {" + string.Join(", ", data.Select(kv => kv.Key + "=" + Format(kv.Value))) + "}");
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
        {
            Console.WriteLine("[Analytics] transaction " + productId + " " + amount.ToString(CultureInfo.InvariantCulture) + " " + currency
                + (receiptPurchaseData != null ? " with receipt" : "") + (signature != null ? " and signature" : ""));
            return AnalyticsResult.Ok;
        }

        static string Format(object v)
        {
            return v == null ? "null" : v is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : v.ToString();
        }
    }
}
