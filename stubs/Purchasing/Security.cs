// Stand-in for Unity IAP's receipt validation (UnityEngine.Purchasing.Security): CrossPlatformValidator accepts only
// receipts that the stand-in store (StandInStore.cs) signed in this process for this app's bundle id.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
        string productID { get; }
        DateTime purchaseDate { get; }
        string transactionID { get; }
    }

    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message) { }
    }

    /// <summary>The obfuscated store keys that Unity IAP generates into the project; here placeholders that name the store.</summary>
    public class GooglePlayTangle
    {
        public static byte[] Data() { return Encoding.ASCII.GetBytes("stand-in GooglePlay public key"); }
    }

    public class AppleTangle
    {
        public static byte[] Data() { return Encoding.ASCII.GetBytes("stand-in Apple root certificate"); }
    }

    public class CrossPlatformValidator
    {
        readonly byte[] m_GoogleKey;
        readonly string m_BundleId;

        /// <summary>Only Google Play receipts are checked here, so the Apple root certificate is not kept.</summary>
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
            m_GoogleKey = googlePublicKey;
            m_BundleId = appBundleId;
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            if (string.IsNullOrEmpty(unityIAPReceipt)) throw new IAPSecurityException("Empty receipt");
            try
            {
                using (JsonDocument unified = JsonDocument.Parse(unityIAPReceipt))
                {
                    string store = Str(unified.RootElement, "Store");
                    string tx = Str(unified.RootElement, "TransactionID");
                    string payload = Str(unified.RootElement, "Payload");
                    if (store != GooglePlay.Name) throw new IAPSecurityException("Store not supported: " + store);
                    if (m_GoogleKey == null || m_GoogleKey.Length == 0) throw new IAPSecurityException("No Google Play public key");
                    using (JsonDocument p = JsonDocument.Parse(payload))
                    {
                        string json = Str(p.RootElement, "json");
                        if (!StandInStore.Verify(json, Str(p.RootElement, "signature")))
                            throw new IAPSecurityException("Invalid receipt signature");
                        using (JsonDocument data = JsonDocument.Parse(json))
                        {
                            JsonElement d = data.RootElement;
                            string package = Str(d, "packageName");
                            if (package != m_BundleId) throw new IAPSecurityException("Receipt is for " + package + ", not for " + m_BundleId);
                            string orderId = Str(d, "orderId");
                            if (orderId != tx) throw new IAPSecurityException("Transaction id does not match the purchase data");
                            if (!d.TryGetProperty("purchaseTime", out JsonElement t) || t.ValueKind != JsonValueKind.Number)
                                throw new IAPSecurityException("No purchase time");
                            // Unity returns a GooglePlayReceipt that also carries package name,
                            // purchase token and purchase state; this receipt has only product id,
                            // date and transaction id.
                            return new IPurchaseReceipt[]
                            {
                                new Receipt(Str(d, "productId"), DateTimeOffset.FromUnixTimeMilliseconds(t.GetInt64()).UtcDateTime, orderId),
                            };
                        }
                    }
                }
            }
            catch (JsonException e) { throw new IAPSecurityException("Malformed receipt: " + e.Message); }
            catch (InvalidOperationException e) { throw new IAPSecurityException("Malformed receipt: " + e.Message); }
            catch (FormatException e) { throw new IAPSecurityException("Malformed receipt: " + e.Message); }
        }

        static string Str(JsonElement e, string name)
        {
            if (e.ValueKind != JsonValueKind.Object || !e.TryGetProperty(name, out JsonElement v) || v.ValueKind != JsonValueKind.String)
                throw new IAPSecurityException("Receipt has no " + name);
            return v.GetString();
        }

        sealed class Receipt : IPurchaseReceipt
        {
            public Receipt(string productID, DateTime purchaseDate, string transactionID)
            {
                this.productID = productID;
                this.purchaseDate = purchaseDate;
                this.transactionID = transactionID;
            }
            public string productID { get; private set; }
            public DateTime purchaseDate { get; private set; }
            public string transactionID { get; private set; }
        }
    }
}
