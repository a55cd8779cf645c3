/*
 * Switches on the intro start and tile objects once additive loading is not in progress, and only
 * once per instance.
 */
using UnityEngine;

public class TutorialIntroFailsafe : MonoBehaviour
{
    public GameObject introStart; 
    public GameObject tile;
    bool finishedFailSafe = false;

    void Update ()
    {
        if (AdditiveLoadSystem.loadStart)
        {
            return;
        }

        if (finishedFailSafe)
        {
            return;
        }

        // Set before activating, so every later frame returns early.
        finishedFailSafe = true;

        introStart.SetActive(true);
        tile.SetActive(true);
    }
}
