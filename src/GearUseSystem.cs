/*
 * Implements the character-use contract for gear: the static currentGearId is the selection, a
 * gear counts as unlocked when a PlayerPrefs key GEAR_<id> exists, and Equip and ForceBuy save
 * their changes at once.
 */
using UnityEngine;

public class GearUseSystem : CharacterUseSystem {

	public static int currentGearId = 0;

	public WeaponLibrary weaponLibrary;

	public override int GetSelectedId()
	{
		return currentGearId;
	}

	public override int GetEquippedId()
	{
		return RunnerHero.selectedWeaponSelect;
	}

	public override bool IsUnlocked(int id)
	{
		// Id 0 counts as unlocked without any stored key, so the starting gear is always usable.
		if(id == 0) return true;

		string key = "GEAR_" + id;
		return PlayerPrefs.HasKey(key);
	}

	public static bool IsUnlockedStatic(int id)
	{
		if(id == 0) return true;
		
		string key = "GEAR_" + id;
		return PlayerPrefs.HasKey(key);
	}

	public override void Equip()
	{
		RunnerHero.selectedWeaponSelect = GetSelectedId();
		PlayerPrefs.SetInt("EQUIPPED_Sword", GetSelectedId());
		PlayerPrefs.Save();
	}

	public override void ForceBuy()
	{
		string key = "GEAR_" + GetSelectedId();
		PlayerPrefs.SetInt(key, 1);
		PlayerPrefs.Save();

		//refresh exp
		WeaponExperienceText.RefreshExperience();
	}

	public override int GetCost()
	{
		WeaponInfo info = weaponLibrary.GetWeapon(GetSelectedId());
		// An id missing from the library costs nothing.
		if(info == null) return 0;

		return info.price;
	}

}
