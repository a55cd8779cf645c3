/*
 * Each frame, shows the hint text for TitleScreenSkill.selectedSkill, empty for None; a value
 * without a case leaves the text unchanged.
 */
using UnityEngine;

public class TitleScreenSkillDescription : MonoBehaviour {

	private TextMesh textMesh;
	void Awake () {
		textMesh = GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		switch(TitleScreenSkill.selectedSkill){
		case CharacterSkill.All:
			textMesh.text = "Access to all skills"; 
			break;
		case CharacterSkill.Counter:
			textMesh.text = "Tap right before being slashed to counter"; 
			break;
		case CharacterSkill.HorizontalSlash:
			textMesh.text = "Slash enemies in all lanes"; 
			break;
		case CharacterSkill.None:
			textMesh.text = string.Empty; 
			break;
		case CharacterSkill.Shuriken:
			textMesh.text = "Throw shuriken when the enemy is far"; 
			break;
		}
	}
}
