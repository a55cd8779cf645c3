using UnityEngine;

/// <summary>
/// The hero's model: at the start of a run it dresses the hero in the costume chosen on the title
/// screen (or won at random on the slot machine, or the one the mission forces), with the equipped
/// weapon. Its trigger collider meets the pickups and traps on the route.
/// </summary>
public class MainCharacterModel : MonoBehaviour {

	public static PlayerCostume selectedCostume;
	public static bool randomCharacter = false;

	public PlayerCostume[] costumes;
	public GameObject[] weapons;
	public PlayerSoundLibrary soundLibrary;
	[HideInInspector]
	public PlayerCostume costume;

	void Awake(){
		PlayerCostume source = selectedCostume;
		if(source == null){
			source = costumes[Mathf.Clamp(RunnerHero.selectedCharacterId, 0, costumes.Length - 1)];
		}
		if(randomCharacter){
			randomCharacter = false;
			source = costumes[Random.Range(0, costumes.Length)];
		}
		MissionMapSpecialDetails special = RunnerHero.current.GetMission().missionMapDetails.special;
		if(special != null && special.forcedCharacter != null){
			source = special.forcedCharacter;
		}
		costume = Instantiate(source.gameObject, transform, false).GetComponent<PlayerCostume>();
		costume.gameObject.SetActive(true);
		if(RunnerHero.selectedWeaponSelect >= 0 && RunnerHero.selectedWeaponSelect < weapons.Length){
			GameObject weapon = Instantiate(weapons[RunnerHero.selectedWeaponSelect]);
			CharacterEquipments.EquipToPlayer(weapon, costume.characterUpperBody);
		}
	}

	void OnTriggerEnter(Collider other){
		RunnerHero.current.TouchObject(other);
	}
}
