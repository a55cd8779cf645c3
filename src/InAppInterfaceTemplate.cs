/*
 * Fills one store entry's texts and icon from an Item and binds the buy script to that Item. Once
 * the IAP manager is initialised, the price text is replaced a single time by the store's
 * localized price string.
 */
using UnityEngine;
using UnityEngine.UI;

public class InAppInterfaceTemplate : MonoBehaviour {
    public Item itemReference;
    public Text title;
    public Text desc;
    public Text price;
    public Image icon;
    public BuyScript buyScript;

    private bool retrievedLocalPrice;

    public void UpdateContent() {
        if (itemReference) {
            buyScript.itemReference = itemReference;

            title.text = itemReference.displayName;
            desc.text = itemReference.itemDescription;
            price.text = itemReference.price.ToString();
            icon.sprite = itemReference.previewImage;
        }
    }

    /// <summary>
    /// Polls on each physics step until a non-empty localized price arrives, then stops polling.
    /// itemReference must be set before this runs.
    /// </summary>
    void FixedUpdate() {
        //update the price with the local one
        if (!retrievedLocalPrice) {
            if (IAPManager.Instance.CheckIfIAPisInitialized() && !string.IsNullOrEmpty( IAPManager.Instance.getStoreController().products.WithID( itemReference.iapProductName ).metadata.localizedPriceString )) {
                price.text = IAPManager.Instance.getStoreController().products.WithID( itemReference.iapProductName ).metadata.localizedPriceString;
                retrievedLocalPrice = true;
            }
        }
    }
}
