/*
 * Tracks map drags: drag callbacks set the static isMoving flag and clear
 * MissionLevelIconButton.blockUI, while a mouse release blocks it again and stamps tapped.
 */
using UnityEngine;

public class MapScroller : MonoBehaviour
{
    public static bool isMoving;
    private bool held = false;

    public void OnEndDragNew()
    {
        held = false;
        isMoving = false;
        MissionLevelIconButton.blockUI = false;
    }

    public void DraggingNew()
    {
        if (!held)
        {
            held = true;
        }

        isMoving = true;
        MissionLevelIconButton.blockUI = false;
    }

    public void OnTouch()
    {
        TapOnMap();
    }

    public void OnMouseUp()
    {
        held = false;
        MissionLevelIconButton.blockUI = true;
        // Uses unscaled real time, so the stamp keeps advancing even while Time.timeScale is zero.
        MissionLevelIconButton.tapped = Time.realtimeSinceStartup;
    }

    public void TapOnMap()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            // Only the nearest hit counts, so objects in front of the map stop held being set.
            if (hit.transform.tag == "Map")
            {
                held = true;
            }
        }
    }
}
