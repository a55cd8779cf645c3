using UnityEngine;

/// <summary>
/// Holds an end-screen mission and a popup object set in the inspector.
/// </summary>
public class UnlockMissionCheck : MonoBehaviour {

	public EndScreenMission endscreen;
	public GameObject insufficientPopup;

	void OnEnable(){
	}
}
