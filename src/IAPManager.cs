/*
 * Wraps Unity IAP for the game's store items. Start builds a product catalog from the IAPBuyables
 * component on the same object, registering each entry with separate Apple and Google store ids.
 * The store answers through OnInitialized, which fills the static controller and extension
 * provider that the other methods check before acting. BuyProductID runs one purchase at a time
 * and remembers its Item in currentItem. ProcessPurchase validates the receipt and credits that
 * Item through BuyScript.ForceBuy, and both it and OnPurchaseFailed clear currentItem. Ownership
 * of non-consumables is also cached in PlayerPrefs.
 */
using UnityEngine;
using System;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

[RequireComponent(typeof(IAPBuyables))]
public class IAPManager : MonoBehaviour, IStoreListener
{

    static IAPBuyables IAPBuyablesObject;

    public static IAPManager Instance { get; private set; }

    public void Initialize()
    {
        Instance = this;
    }

    void Awake()
    {
        Initialize();
    }

    /// <summary>
    /// Both are static and set only in OnInitialized; while either is null, IsInitialized is false
    /// and store lookups are skipped.
    /// </summary>
    static IStoreController m_StoreController;
    static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// The Item of the purchase in flight. While it is non-null, BuyProductID refuses new
    /// purchases.
    /// </summary>
    static Item currentItem;

    bool splashActive = false;

    public IStoreController getStoreController()
    {
        return m_StoreController;
    }

    void Start()
    {
        // The controller is static, so a later instance skips store setup once one has succeeded.
        if (m_StoreController == null) { InitializePurchasing(); }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        IAPBuyablesObject = GetComponent<IAPBuyables>();

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        IDs ids = new IDs();

        // Each product is registered under the IAPItem's object name. BuyProductID looks products
        // up by Item.iapProductName, so the two must match.
        foreach (IAPItem item in IAPBuyablesObject.inAppPurchaseItems)
        {
            switch (item.productType)
            {
                case ProductType.Consumable:
                    ids.Add(item.appleProductName, AppleAppStore.Name);
                    ids.Add(item.googleProductName, GooglePlay.Name);
                    builder.AddProduct(item.name, ProductType.Consumable, ids);
                    break;
                case ProductType.NonConsumable:
                    ids.Add(item.appleProductName, AppleAppStore.Name);
                    ids.Add(item.googleProductName, GooglePlay.Name);
                    builder.AddProduct(item.name, ProductType.NonConsumable, ids);
                    break;
                case ProductType.Subscription:
                    ids.Add(item.appleProductName, AppleAppStore.Name);
                    ids.Add(item.googleProductName, GooglePlay.Name);
                    builder.AddProduct(item.name, ProductType.Subscription, ids);
                    break;
            }
        }
        // Initialization is asynchronous; the result arrives through OnInitialized or
        // OnInitializeFailed on this listener.
        UnityPurchasing.Initialize(this, builder);
    }
    public bool CheckIfIAPisInitialized()
    {
        return IsInitialized();
    }
    bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    public IAPBuyables getBuyables()
    {
        return IAPBuyablesObject;
    }
    /// <summary>
    /// Answers from a PlayerPrefs flag that is created as "false" on the first query. When the
    /// store is ready and the product is a non-consumable with a receipt, the flag is set to "true"
    /// and kept, so a later offline query still returns true. Consumables and unknown ids fall
    /// through to the stored flag.
    /// </summary>
    public bool CheckIfProductBought(string productId)
    {
        if (!PlayerPrefs.HasKey("non_consumable_" + productId + "_bought"))
        {
            PlayerPrefs.SetString("non_consumable_" + productId + "_bought", "false");
        }

        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null)
            {
                if (product.definition.type == ProductType.NonConsumable)
                {
                    if (PlayerPrefs.GetString("non_consumable_" + productId + "_bought") == "true")
                    {
                        return true;
                    }
                    else if (product.hasReceipt == true)
                    {
                        PlayerPrefs.SetString("non_consumable_" + productId + "_bought", "true");
                        return true;
                    }
                }
            }
            else
            {
                Debug.Log("There is no product like that!");
            }
        }
        if (PlayerPrefs.GetString("non_consumable_" + productId + "_bought") == "true")
        {
            return true;
        }
        return false;
    }

    public void BuyProductID(Item itemReference)
    {
        if (itemReference.buyableWith != Exchangeables.IAP)
        {
            UISoundLibrary.PlayWrong();
            Debug.Log("Item is not an IAP purchase");
            return;
        }

        // Only one store purchase may be pending at a time.
        if (currentItem != null)
        {
            UISoundLibrary.PlayWrong();
            Debug.Log("An item is still in process");
            return;
        }

        // currentItem is claimed before the store checks, so every failure path below must clear
        // it, or later purchases would be refused.
        currentItem = itemReference;
        string productId = currentItem.iapProductName;

        try
        {
            if (IsInitialized())
            {
                Product product = m_StoreController.products.WithID(productId);

                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    Debug.Log(string.Format("IAP: '{0}'", product.definition.storeSpecificId));
                    // The outcome comes later through ProcessPurchase or OnPurchaseFailed, and
                    // both release currentItem.
                    m_StoreController.InitiatePurchase(product);
                }
                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                    currentItem = null;
                }
            }
            else
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
                currentItem = null;
            }
        }
        catch (Exception e)
        {
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
            currentItem = null;
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restore only runs on iOS and macOS, through the Apple extension; on other platforms it
        // just logs.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Validates the receipt locally against the Google Play and Apple tangle data and the bundle
    /// identifier before crediting anything; an invalid receipt only plays the wrong sound.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.bundleIdentifier);

        try
        {
            var result = validator.Validate(args.purchasedProduct.receipt);
            Debug.Log("Receipt is valid. Contents:");
            foreach (IPurchaseReceipt productReceipt in result)
            {
                Debug.Log(productReceipt.productID);
                Debug.Log(productReceipt.purchaseDate);
                Debug.Log(productReceipt.transactionID);
            }
            AnalyticsSystem.Instance.BoughtInAppPurchase(args.purchasedProduct.metadata.localizedTitle, args.purchasedProduct.metadata.localizedPrice, args.purchasedProduct.metadata.isoCurrencyCode, args.purchasedProduct.receipt, null);
            // The reward credited belongs to currentItem, the Item chosen in BuyProductID, not to
            // anything read from the store product in args.
            BuyScript.ForceBuy(currentItem);
            UISoundLibrary.PlayOkay();
        }
        catch (IAPSecurityException)
        {
            UISoundLibrary.PlayWrong();
            Debug.Log("Invalid receipt, not unlocking content");
        }
        // Complete is returned for valid and invalid receipts alike, so the store treats the
        // transaction as finished, and currentItem is freed for the next purchase.
        currentItem = null;
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        currentItem = null;
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId,
            failureReason));
    }

}
