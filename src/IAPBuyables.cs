/*
 * Holds an inspector-editable list of purchasable items, each with a product type, a shown price,
 * and Apple and Google product names.
 */
using UnityEngine;
using System.Collections.Generic;

public class IAPBuyables : MonoBehaviour
{
	public List<IAPItem> inAppPurchaseItems;
}

[System.Serializable]
public class IAPItem
{
	public UnityEngine.Purchasing.ProductType productType;
	public string name = string.Empty;
	public string displayPrice = "$0.99";
	public string appleProductName;
	public string googleProductName;
}
