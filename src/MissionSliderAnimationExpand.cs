/*
 * Shared resize state: Checker sets resize and a step of 60/multiplier minus 5, so multiplier 1
 * gives 55 and 2 gives 25.
 */
using UnityEngine;

public class MissionSliderAnimationExpand : MonoBehaviour
{
    public void Checker()
    {
        resize = true;

        toAdd = (60f / multiplier) - 5;
    }

    [HideInInspector]
    public float toAdd;

    [HideInInspector]
    public bool resize;

    [HideInInspector]
    public int multiplier = 1;

    public bool Resize ()
    {
        return resize;
    }
}
