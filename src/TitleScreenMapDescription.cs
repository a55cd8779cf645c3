/*
 * Each frame, shows the description text for TitleScreenMap.selectedMap, cleared for 0.
 */
using UnityEngine;

public class TitleScreenMapDescription : MonoBehaviour {
	
	private TextMesh textMesh;
	void Awake () {
		textMesh = GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		// An id without a case, such as 1 or 11, leaves the previous text in place.
		switch(TitleScreenMap.selectedMap){
		case 0:
			textMesh.text = string.Empty;
			break;
		case 2:
			textMesh.text = "Lorem ipsum dolor sit amet";
			break;
		case 3:
			textMesh.text = "Duis dapibus, odio quis malesuada ultricies";
			break;
		case 4:
			textMesh.text = "Nunc a metus consequat risus ullamcorper";
			break;
		case 5:
			textMesh.text = "In commodo mauris id ligula";
			break;
		case 6:
			textMesh.text = "Battle examples";
			break;
		case 7:
			textMesh.text = "quis rhoncus leo vestibulum sed";
			break;
		case 8:
			textMesh.text = "Nulla et mi et ligula iaculis";
			break;
		case 9:
			textMesh.text = "In commodo mauris id ligula";
			break;
		case 10:
			textMesh.text = "Duis dapibus, odio quis malesuada ultricies";
			break;
		case 12:
			textMesh.text = "Nulla et mi et ligula iaculis";
			break;
		}
	}
}
