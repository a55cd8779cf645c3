/*
 * When enabled, shows its camera and moves the title-screen pivot to it, then snaps the mission
 * map and enables points; disabling only hides the camera.
 */
using UnityEngine;

public class MapView : Menu
{
    public GameObject camera;

    void OnEnable()
    {
        if (camera)
        {
            camera.SetActive(true);
            TitleScreenMainCameraPivot.current.transform.position = camera.transform.position;
            TitleScreenMainCameraPivot.current.transform.rotation = camera.transform.rotation;
        }
        MissionMapUI.Instance.Snap();
        MissionMapUI.Instance.EnableDisableMapPoints(true);
    }

    void OnDisable()
    {
        if (camera)
        {
            camera.SetActive(false);
        }
    }
}
