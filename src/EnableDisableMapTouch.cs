/*
 * Keeps MissionMapUI.disableMapTouch true on each physics step while enabled, and clears it when
 * disabled.
 */
using UnityEngine;

public class EnableDisableMapTouch : MonoBehaviour 
{
	void OnDisable()
	{
		MissionMapUI.disableMapTouch = false;
	}

	void FixedUpdate () 
	{
		MissionMapUI.disableMapTouch = true;
	}
}
