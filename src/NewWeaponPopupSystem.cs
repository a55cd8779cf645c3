using UnityEngine;

/// <summary>
/// End screen popup that tells the player a new weapon is affordable; it opens at most once per
/// end screen, and each weapon is offered only once (WeaponLibrary marks it skipped).
/// </summary>
public class NewWeaponPopupSystem : MonoBehaviour {

	public WeaponLibrary weaponLibrary;
	/// <summary>
	/// Its containerHeader gets the weapon name and its icon the weapon thumbnail.
	/// </summary>
	public Popup popup;

	bool shown;

	/// <summary>
	/// Called every frame by EndScreenMission; only the first call does anything.
	/// </summary>
	public void Show()
	{
		if (shown)
			return;
		shown = true;

		WeaponInfo weapon = weaponLibrary.GetRecentAffordableWeapon();
		if (weapon == null)
			return;

		popup.containerHeader.text = weapon.name;
		popup.icon.sprite = weapon.thumbnail;
		popup.Open();
	}
}
