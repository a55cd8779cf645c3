using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The diorama viewer's buy button: AwardCamera writes the price into currencyText and shows
/// buttonParent only while the selected diorama is locked.
/// </summary>
public class BuyButtonDiorama : MonoBehaviour {

	public Text currencyText;
	public GameObject buttonParent;
}
