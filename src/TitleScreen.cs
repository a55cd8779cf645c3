/*
 * Runs the title screen's character preview and intro. The constructor publishes current and sets
 * sceneAtTitleScreen. Awake restores equipped items from PlayerPrefs and shows the saved
 * character, and the first Update finishes a one-time setup, then deactivates this object, opening
 * the customize menu when GotoStore was set. ChangeCharacter previews a costume,
 * ConfirmCharacterChange saves it and RevertCharacterChange returns to the saved one.
 */
using UnityEngine;

public class TitleScreen : MonoBehaviour {

	public static TitleScreen current = null;
	public static bool sceneAtTitleScreen = false;
	public GameObject[] hideAtFirst;
	public GameObject[] hideOnIntro;

	public static bool GotoStore = false;
	public TitleScreenCharacter character;
	public TitleScreenStoreButton titleScreenStoreButton;
	
	[HideInInspector]
	public bool allowSkip = false;

	public int currentCharacterId = 0;
	
	public TitleScreen(){
		current = this;
		sceneAtTitleScreen = true;
	}

	private bool init = true;

	void HideAllCostumes(){
		for(int i = 0; i < character.costume.Length; i++){
			if(i == currentCharacterId){
				continue;
			}
			if(character.costume[i] == null){
				continue;
			}
			character.costume[i].gameObject.SetActive(false);
		}
	}

	public void ReplayAnimation(){
		GetComponent<Animation>().Stop();
		GetComponent<Animation>().Play();
	}
	
	/// <summary>
	/// Clamps the id into the costume array (7 with five costumes becomes 4) and stops if that
	/// costume is null. currentCharacterId is set before HideAllCostumes, which hides every costume
	/// except that one.
	/// </summary>
	public void ChangeCharacter(int newCharacterId){
		character.InitFull(); //Refresh new Colors
		if(newCharacterId >= character.costume.Length){
			newCharacterId = character.costume.Length - 1;
		}
		if(newCharacterId < 0){
			newCharacterId = 0;
		}
		if(character.costume[newCharacterId] == null){
			return;
		}


		ReplayAnimation();
		currentCharacterId = newCharacterId;
		HideAllCostumes();
		character.currentCharacter = newCharacterId;

		character.costume[newCharacterId].transform.localPosition = new Vector3(0, 0, 0);
		character.costume[newCharacterId].gameObject.SetActive(true);
		character.MoveEquips(newCharacterId);
		character.titleScreenWeaponPreview.ReEquip();
	}
	
	public void RevertCharacterChange(){
		ReplayAnimation();
		ChangeCharacter(RunnerHero.selectedCharacterId);
	}
	
	public void ConfirmCharacterChange(){
		ReplayAnimation();
		RunnerHero.selectedCharacterId = currentCharacterId;
		PlayerPrefs.SetInt("EQUIPPED_Character", currentCharacterId);
		PlayerPrefs.Save();
	}
	
	public void Animate(string anim){
		GetComponent<Animation>().Play(anim);
	}
	
	/// <summary>
	/// A saved equip id overwrites the RunnerHero selection only when its key exists. Without
	/// automatic animation playback, the intro ends at once.
	/// </summary>
	void Awake(){
		if(PlayerPrefs.HasKey("EQUIPPED_" + Equipment.Scarf)){
			RunnerHero.selectedScarfSelect = PlayerPrefs.GetInt("EQUIPPED_" + Equipment.Scarf);
		}
		if(PlayerPrefs.HasKey("EQUIPPED_" + Equipment.Shuriken)){
			RunnerHero.selectedShurikenSelect = PlayerPrefs.GetInt("EQUIPPED_" + Equipment.Shuriken);
		}
		if(PlayerPrefs.HasKey("EQUIPPED_" + Equipment.Sword)){
			RunnerHero.selectedWeaponSelect = PlayerPrefs.GetInt("EQUIPPED_" + Equipment.Sword);
		}
		character.InitShort();
		RevertCharacterChange();
		SetVisibilty(false);
		UnityEngine.AudioListener.pause = false;
		if(!GetComponent<Animation>().playAutomatically){
			EndIntro();
		}

		foreach(GameObject hideAt in hideAtFirst){
			hideAt.SetActive(false);
		}
	}

	/// <summary>
	/// Black marks the color as not yet captured, so a camera whose own color is black is
	/// recaptured on each store entry.
	/// </summary>
	private Color originalCameraColor = Color.black;

	public GameMenus mainGameMenu;
	public TitleScreenWeaponPreview titleScreenWeaponPreview;
	public Camera cameraForStore;
	public void TurnStoreMode(bool mode){
		if(mode){
			if(originalCameraColor == Color.black){
				originalCameraColor = cameraForStore.backgroundColor;
			}
			cameraForStore.backgroundColor = Color.black;
			RenderSettings.fog = true;
		}else{
			cameraForStore.backgroundColor = originalCameraColor;
			RenderSettings.fog = false;

		}
	}


	void SetVisibilty(bool visibility){
		foreach(GameObject go in hideOnIntro){
			go.SetActive(visibility);
		}
	}

	public void EndIntro(){
		SetVisibilty(true);
		
		introEnded = true;

	}
	
	public void AllowSkip(){
		allowSkip = true;
	}
	
	private bool introEnded = false;
	
	void Update(){
		Time.timeScale = 1;

		// Runs once: after EndIntro it deactivates this object, so Update stops until something
		// reactivates it.
		if(init){
			init = false;
			SetVisibilty(false);
			foreach(GameObject hideAt in hideAtFirst){
				hideAt.SetActive(true);
			}
			foreach(GameObject hideAt in hideAtFirst){
				hideAt.SetActive(false);
			}
			EndIntro();
			gameObject.SetActive(false);
			if(GotoStore){
				GotoStore  = false;
				mainGameMenu.OpenMenu(MenuScreen.CustomizeView);
			}
			return;
		}

		if(titleScreenWeaponPreview.isPreview()){
			// Eases the field of view toward 55 in weapon preview, else toward 76; the factor
			// applies per frame, so 3 * deltaTime is 0.05 at 60 frames per second.
			cameraForStore.fieldOfView = Mathf.Lerp(cameraForStore.fieldOfView, 55, Time.deltaTime * 3);
		}else{
			cameraForStore.fieldOfView = Mathf.Lerp(cameraForStore.fieldOfView, 76, Time.deltaTime * 6);

		}
		// The intro can be skipped only after AllowSkip and before it ends, by holding the mouse
		// button or pressing A in debug mode.
		if(!allowSkip){
			return;
		}
		if(introEnded){
			return;
		}
		if((RunnerHero.DebugMode && Input.GetKeyDown (KeyCode.A)) || Input.GetMouseButton(0)){
			EndIntro();
		}
	}
}
