using UnityEngine;

public class ResetGameSettings : MonoBehaviour
{
    public void ResetData()
    {
        // This erases all saved progress, unlocks and purchase flags before quitting.
        PlayerPrefs.DeleteAll();
        Application.Quit();
    }
}
