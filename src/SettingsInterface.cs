using UnityEngine;
using UnityEngine.UI;

public class SettingsInterface : MonoBehaviour {
	
	public GameObject closeButton;
	public Image background;
	
	public SettingsInterface () {
		
	}
	
	//ingame tells settings that the game is running
	public static bool ingame = false;
	
	/// <summary>
	/// The in-game flag is one-shot: set it before each open during a run to hide the close button
	/// and background.
	/// </summary>
	void OnEnable()
	{
		closeButton.SetActive(!ingame);
		background.enabled = !ingame;

		//renabled after settings menu is opened
		ingame = false;
	}
}
