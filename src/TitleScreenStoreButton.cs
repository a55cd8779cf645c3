/*
 * Opens the store view on the title screen. It shows the mission window, slides the menu to its
 * pivot, switches three groups of objects and turns on store mode. A fourth group is switched on
 * one frame later from Update.
 */
using UnityEngine;

public class TitleScreenStoreButton : MonoBehaviour {
	
	public GameObject[] immediateEnableObjects;
	public GameObject[] disableObjects;
	public GameObject[] enableObjects;
	public GameObject[] hackEnableObjects;
	
	public MissionWindow missionWindow;
	public MenuCategorySliderButton menuCategorySliderButton;
	
	bool opened;
	
	public void Open(){
		missionWindow.gameObject.SetActive(true);
		menuCategorySliderButton.ChangeToPivot();
		foreach(GameObject target in immediateEnableObjects){
			if(target != null){
				target.SetActive(true);
			}
		}
		
		// Disabling runs before enabling, so an object listed in both groups ends up active. Null
		// entries are skipped in every group.
		foreach(GameObject target in disableObjects){
			if(target != null){
				target.SetActive(false);
			}
		}

		foreach(GameObject target in enableObjects){
			if(target != null){
				target.SetActive(true);
			}
		}
		
		opened = true;
		
		TitleScreen.current.TurnStoreMode(true);
	}
	
	/// <summary>
	/// opened is cleared here, so the late group is enabled exactly once per Open, on the first
	/// Update afterwards.
	/// </summary>
	void Update(){
		if(!opened){
			return;
		}
		
		opened = false;
		foreach(GameObject target in hackEnableObjects){
			if(target != null){
				target.SetActive(true);
			}
		}
	}
}
