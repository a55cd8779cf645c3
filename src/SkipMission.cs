/*
 * Skip opens the UnlockMission popup, and does nothing when PopupManager.Instance is missing.
 */
using UnityEngine;

public class SkipMission : MonoBehaviour {
	
	public SkipMission () {
		
	}

	public void Skip()
	{
		if(PopupManager.Instance)
			PopupManager.Instance.UnlockMission.Open();
	}
}
