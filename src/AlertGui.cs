/*
 * Shows a price in rubies on a popup, publishes itself through current while enabled, and hides
 * itself on the next left mouse press.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlertGui : MonoBehaviour
{
	public static AlertGui current;
	public Text currencyText;

	private void OnEnable()
	{
		AlertGui.current = this;
	}

	private void OnDisable()
	{
		AlertGui.current = null;
	}

	public void ChangePrice(int price)
	{
		this.currencyText.text = price.ToString() + " Rubies";
	}

	private void Update()
	{
		if (!Input.GetMouseButtonDown(0))
			return;
		this.gameObject.SetActive(false);
	}
}
