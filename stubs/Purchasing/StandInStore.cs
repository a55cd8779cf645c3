// Stand-in for the app store behind Unity IAP (Google Play billing on this Android build): it knows every product it is
// given, has no local price for any, declines every payment, and only when a test has approved the next purchase does it
// issue a signed receipt.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    internal static class StandInStore
    {
        /// <summary>The store this build sells through (the game runs as an Android phone).</summary>
        internal const string Name = GooglePlay.Name;

        // The signing secret lives only in this process: no receipt from elsewhere, or from an earlier run, can pass.
        static readonly byte[] s_Secret = RandomNumberGenerator.GetBytes(32);
        static readonly JsonSerializerOptions s_Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static bool s_ApproveNext;
        static int s_Transactions;

        /// <summary>Test hook: the next purchase (only that one) is paid and gets a receipt.</summary>
        internal static void ApproveNextPurchase() { s_ApproveNext = true; }

        internal static void ResetStandIn()
        {
            s_ApproveNext = false;
        }

        internal static void Initialize(IStoreListener listener, IEnumerable<ProductDefinition> definitions)
        {
            Product[] products = definitions.Select(d => new Product(d,
                new ProductMetadata("", d.id, d.id, "", 0m), true)).ToArray();
            if (products.Length == 0)
            {
                Console.WriteLine("[IAP] " + Name + ": no products to sell");
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            Console.WriteLine("[IAP] " + Name + ": initialized with " + string.Join(", ", products.Select(p => p.definition.id)));
            listener.OnInitialized(new Controller(listener, new ProductCollection(products)), new Extensions());
        }

        static void Purchase(IStoreListener listener, Product product)
        {
            if (!product.availableToPurchase)
            {
                Console.WriteLine("[IAP] " + product.definition.id + " is not available");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                return;
            }
            if (!s_ApproveNext)
            {
                Console.WriteLine("[IAP] purchase of " + product.definition.storeSpecificId + ": payment declined");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            s_ApproveNext = false;
            string tx = "GPA.STANDIN-" + (++s_Transactions).ToString("D4") + "-" + Convert.ToHexString(RandomNumberGenerator.GetBytes(4));
            product.transactionID = tx;
            product.receipt = IssueReceipt(product, tx);
            Console.WriteLine("[IAP] purchase of " + product.definition.storeSpecificId + ": approved, transaction " + tx);
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        /// <summary>A Unity IAP unified receipt whose payload carries Google Play-style purchase data and its signature.</summary>
        static string IssueReceipt(Product product, string tx)
        {
            string purchaseData = JsonSerializer.Serialize(new Dictionary<string, object>
            {
                ["orderId"] = tx,
                ["packageName"] = Application.bundleIdentifier,
                ["productId"] = product.definition.storeSpecificId,
                ["purchaseTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                ["purchaseState"] = 0,
                ["purchaseToken"] = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant(),
            }, s_Json);
            string payload = JsonSerializer.Serialize(new Dictionary<string, string> { ["json"] = purchaseData, ["signature"] = Sign(purchaseData) }, s_Json);
            return JsonSerializer.Serialize(new Dictionary<string, string> { ["Store"] = Name, ["TransactionID"] = tx, ["Payload"] = payload }, s_Json);
        }

        static string Sign(string data)
        {
            using (var h = new HMACSHA256(s_Secret)) return Convert.ToBase64String(h.ComputeHash(Encoding.UTF8.GetBytes(data)));
        }

        internal static bool Verify(string data, string signature)
        {
            if (data == null || signature == null) return false;
            byte[] given;
            try { given = Convert.FromBase64String(signature); }
            catch (FormatException) { return false; }
            using (var h = new HMACSHA256(s_Secret))
                return CryptographicOperations.FixedTimeEquals(h.ComputeHash(Encoding.UTF8.GetBytes(data)), given);
        }

        sealed class Controller : IStoreController
        {
            readonly IStoreListener m_Listener;
            public Controller(IStoreListener listener, ProductCollection products) { m_Listener = listener; this.products = products; }
            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product)
            {
                if (product == null) { Debug.LogWarning("Trying to purchase a null Product"); return; }
                Product own = products.WithID(product.definition.id);
                if (own == null)
                {
                    Console.WriteLine("[IAP] " + product.definition.id + " is not in the catalogue");
                    m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                Purchase(m_Listener, own);
            }
        }

        sealed class Extensions : IExtensionProvider
        {
            readonly AppleExtensions m_Apple = new AppleExtensions();
            public T GetExtension<T>() where T : IStoreExtension
            {
                return m_Apple is T t ? t : default(T);
            }
        }

        /// <summary>Apple's restore on a store that holds no Apple purchases: the request goes through and finds nothing.</summary>
        sealed class AppleExtensions : IAppleExtensions
        {
            public void RestoreTransactions(Action<bool> callback)
            {
                Console.WriteLine("[IAP] RestoreTransactions: no purchases to restore");
                callback?.Invoke(true);
            }
        }
    }
}
