/*
 * Loads scene 0 on a click, with a UI sound, or on Escape in debug mode.
 */
using UnityEngine;

public class GotoMenuButton : MonoBehaviour {
	// Update is called once per frame
	void Update () {
        if (RunnerHero.DebugMode && Input.GetKey(KeyCode.Escape))
        {
			LoadingScreen.LoadScene(0);
		}
	}

    void OnMouseDown()
    {
        UISoundLibrary.PlayDown();
        LoadingScreen.LoadScene(0);
    }
}
