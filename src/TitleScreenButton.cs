/*
 * On click, plays this button's animation on the title screen with a press sound.
 */
using UnityEngine;

public class TitleScreenButton : MonoBehaviour {
	public string clickAnimation;
	
	void OnMouseDown(){
		TitleScreen.current.Animate(clickAnimation);
		UISoundLibrary.PlayDown();
	}
}
