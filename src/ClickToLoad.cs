/*
 * On click, plays a sound and loads the scene whose index is GotoScene.
 */
using UnityEngine;

public class ClickToLoad : MonoBehaviour {

	void OnMouseDown() {
		UISoundLibrary.PlayDown();
		LoadingScreen.LoadScene(GotoScene);
	}

	public int GotoScene;
}
