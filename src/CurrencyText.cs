using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the saved ruby or sakura balance and briefly flashes a "+amount" gain in yellow.
/// </summary>
public class CurrencyText : MonoBehaviour {

	public Text textUI;
	/// <summary>
	/// Sakura shows the sakura balance; anything else shows rubies.
	/// </summary>
	public CurrencyType currencyType;

	float pause;
	float addAmount;

	public void AddAmount(int amount)
	{
		if (amount <= 0)
			return;

		// A 2 second hold before the shown amount counts down.
		pause = 2.0f;
		addAmount = amount;
	}

	/// <summary>
	/// The balance is read again every frame, so the freebie only needs the same flash; the caller
	/// saves the added amount.
	/// </summary>
	public void AddAmountFreebie(int amount)
	{
		AddAmount(amount);
	}

	int GetBalance()
	{
		if (currencyType == CurrencyType.Sakura)
			return ScoreTable.GetOverallScore().sakuraCount;
		return ScoreTable.GetOverallScore().collectableCount;
	}

	void Update()
	{
		if (addAmount > 0.0f)
		{
			textUI.text = "+" + (int)addAmount;

			if (pause > 0.0f)
				pause -= Time.deltaTime;
			else
				addAmount -= Time.deltaTime * 300.0f;

			textUI.color = Color.yellow;
		}
		else
		{
			textUI.color = Color.white;
			textUI.text = GetBalance().ToString();
		}
	}
}
