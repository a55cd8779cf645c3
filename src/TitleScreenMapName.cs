/*
 * Each frame, shows the display name for TitleScreenMap.selectedMap, empty for 0; ids without a
 * case, such as 1 or 11, keep the previous text.
 */
using UnityEngine;

public class TitleScreenMapName : MonoBehaviour {
	
	private TextMesh textMesh;
	void Awake () {
		textMesh = GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		switch(TitleScreenMap.selectedMap){
		case 0:
			textMesh.text = string.Empty;
			break;
		case 2:
			textMesh.text = "Encampment";
			break;
		case 3:
			textMesh.text = "Catacombs";
			break;
		case 4:
			textMesh.text = "Forest";
			break;
		case 5:
			textMesh.text = "Fields Grass";
			break;
		case 6:
			textMesh.text = "Fields Snowy";
			break;
		case 7:
			textMesh.text = "Feudal Town";
			break;
		case 8:
			textMesh.text = "Water Front";
			break;
		case 9:
			textMesh.text = "Castle Ramparts";
			break;
		case 10:
			textMesh.text = "Feudal Castle";
			break;
		case 12:
			textMesh.text = "Battle Field";
			break;
		}
	}
}
