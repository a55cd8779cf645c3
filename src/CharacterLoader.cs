using UnityEngine;

/// <summary>
/// Loads the saved character choice at boot, so the title screen and a run started straight away
/// show the character the player equipped last.
/// </summary>
public class CharacterLoader : MonoBehaviour {

	public void LoadCharacterSave(){
		if(PlayerPrefs.HasKey("EQUIPPED_Character")){
			RunnerHero.selectedCharacterId = PlayerPrefs.GetInt("EQUIPPED_Character");
		}
		if(PlayerPrefs.HasKey("EQUIPPED_" + Equipment.Sword)){
			RunnerHero.selectedWeaponSelect = PlayerPrefs.GetInt("EQUIPPED_" + Equipment.Sword);
		}
	}
}
