using UnityEngine;

/// <summary>
/// Puts equipment (scarf, weapon) on a costume's bone.
/// </summary>
public static class CharacterEquipments {

	/// <summary>
	/// Moves equip under toParent and keeps its local position, rotation and scale, so it sits on
	/// every costume's bone the same way.
	/// </summary>
	public static void EquipToPlayer(GameObject equip, Transform toParent){
		equip.transform.SetParent(toParent, false);
	}
}
