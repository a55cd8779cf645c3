using UnityEngine;

/// <summary>
/// The currency bar overlay: the saved rubies and sakura, each shown by a CurrencyText that also
/// flashes what a run or a reward adds.
/// </summary>
public class CurrencyHud : MonoBehaviour {

	public CurrencyText collectable;
	public CurrencyText sakura;
}
