/*
 * On click, loads scene index 3 through the loading screen and plays a sound.
 */
using UnityEngine;

public class ClickToDiorama : MonoBehaviour {

    public void OnMouseDown()
    {
        LoadingScreen.LoadScene(3);
        UISoundLibrary.PlayDown();
    }
}
