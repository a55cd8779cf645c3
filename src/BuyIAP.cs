using UnityEngine;

/// <summary>
/// One legacy in-app currency pack built by IAPList: its product id, price, and the rubies or
/// sakura it awards.
/// </summary>
public class BuyIAP : MonoBehaviour {

	public CurrencyType currencyType;
	public string inappID;
	public decimal price;
	public int reward;
	public string displayName;
	public string displayDescription;
	public Sprite icon;
}
