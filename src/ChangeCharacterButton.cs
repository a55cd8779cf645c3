/*
 * On click, plays a sound and switches the title screen to costumeId.
 */
using UnityEngine;

public class ChangeCharacterButton : MonoBehaviour {

	public int costumeId;

	void OnMouseDown() 
	{
		UISoundLibrary.PlayOkay();
		TitleScreen.current.ChangeCharacter(costumeId);
	}

}
