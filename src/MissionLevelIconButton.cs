/*
 * Opens a mission icon from map drags: each drag frame, unless map touch is disabled, a popup is
 * open or the map scroll view is off, starts a coroutine that stamps the shared static tap time.
 */
using UnityEngine;
using System.Collections;

public class MissionLevelIconButton : MonoBehaviour
{
	public static bool blockUI = false;

	public static float tapped;


	public MissionLevelIcon missionLevelIcon;

	void OnMouseDrag()
	{
		if(MissionMapUI.disableMapTouch)
		{
			return;
		}

		//Cancellation
        if (PopupManager.Instance.AnyPopupIsOpen())
        {
			return;
		}

		if(MissionMapUI.Instance.scrollRect.enabled)
		{
			StartCoroutine(MissionOpenDelay());
		}
	}


	IEnumerator MissionOpenDelay ()
	{
		blockUI = false;

		tapped = Time.realtimeSinceStartup;
		float tapStart = Time.realtimeSinceStartup;

		yield return new WaitForEndOfFrame();

		// Waits until a later write to static tapped, such as the next drag's coroutine, moves it
		// past this start; opening then needs under 0.2 s and blockUI set true meanwhile.
		while(tapped - tapStart < 0.001f)
		{
			yield return new WaitForEndOfFrame();
		}

		if(tapped - tapStart < 0.2f && blockUI == true)
		{
			if(!missionLevelIcon.unlocked)
			{
				Debug.Log("POPUP LOCKED");
				PopupManager.Instance.MissionIsLocked.Open();
				blockUI = false;
				yield break;
			}

			missionLevelIcon.Open();
			blockUI = false;
		}
	}
}
