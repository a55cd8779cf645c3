/*
 * Skill picker: a first click selects the skill, and a second click on the selected one stores it
 * in RunnerHero.selectedSkill and loads the selected map's scene.
 */
using UnityEngine;

public class TitleScreenSkill : MonoBehaviour {

	public static CharacterSkill selectedSkill = CharacterSkill.All;
	public CharacterSkill skillButton = CharacterSkill.Shuriken;

	void OnMouseDown(){
		if(skillButton != selectedSkill){
			selectedSkill = skillButton;
		}else{
			RunnerHero.selectedSkill = skillButton;
			LoadingScreen.LoadScene(TitleScreenMap.selectedMap);
		}
	}
}
