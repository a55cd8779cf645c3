/*
 * While enabled, this menu view makes its pivot current, moves the main camera pivot onto its own
 * camera, keeps that camera active each late update and hides the map points; disabling it
 * deactivates the camera.
 */
using UnityEngine;

public class MissionView : Menu 
{
	public GameObject camera;
	public TitleScreenPivot pivot;

	private void OnEnable ()
	{
		TitleScreenMainCameraPivot.current.currentPivot = pivot;

		if(camera)
		{
			TitleScreenMainCameraPivot.current.transform.position = camera.transform.position;
			TitleScreenMainCameraPivot.current.transform.rotation = camera.transform.rotation;
			camera.SetActive(true);
		}

		MissionMapUI.Instance.EnableDisableMapPoints(false);
	}

	private void LateUpdate ()
	{
		if(camera && camera.activeSelf == false)
		{
			camera.SetActive(true);
		}
	}

	private void OnDisable ()
	{
		if(camera)
		{
			camera.SetActive(false);
		}
	}
}
