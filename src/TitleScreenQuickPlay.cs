/*
 * On click, plays a sound, sets tutorial skipping from skipTutorial and loads scene 2.
 */
using UnityEngine;

public class TitleScreenQuickPlay : MonoBehaviour {

	public bool skipTutorial = false;

	void OnMouseDown(){
		UISoundLibrary.PlayDown();
		TutorialObject.tutorialSkip = skipTutorial;
		LoadingScreen.LoadScene(2);
	}
}
