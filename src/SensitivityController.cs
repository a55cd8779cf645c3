using UnityEngine;
using UnityEngine.UI;

public class SensitivityController : MonoBehaviour {
	public Toggle toggle;
	int sensitivity;
	
	public SensitivityController () {
		
	}
	
	public void Awake()
	{
		// Stored value is 0 for slow or 2 for fast, and any other value shows the toggle as off.
		sensitivity = GameSettings.GetSensitivity();
		if(sensitivity == 2)
        {
			toggle.isOn = true;
		}
        else
        {
			toggle.isOn = false;
		}
	}
	
	/// <summary>
	/// Maps any nonzero value to 2 (for example 1 becomes 2) and syncs the toggle, without saving.
	/// </summary>
	public void ChangeToggle(int newSensitivity)
	{
		if(newSensitivity != 0)
        {
			newSensitivity = 2;
		}

		bool isChoosingFast = false;
		if(newSensitivity == 2)
        {
			isChoosingFast = true;
		}
		
		if(toggle.isOn != isChoosingFast)
        {
			toggle.isOn = isChoosingFast;
		}
		sensitivity = newSensitivity;
	}
	
	/// <summary>
	/// Saves from the toggle rather than the field, so the stored value matches what is shown.
	/// </summary>
	public void UpdateSensitivity()
	{
		sensitivity = toggle.isOn ? 2 : 0;//0 is slow, 2 is fast
		GameSettings.SetSensitivity(sensitivity);

        UISoundLibrary.PlayDown();
		//will give a change to the actual text if in settings
		SettingsTooltip.ChangeText("Control sensitivity is set to " + (toggle.isOn ? "High" : "Low"));
	}

	/// <summary>
	/// Flips between 0 and 2, syncs the toggle, then saves. The tooltip reads the toggle after it
	/// has been synced.
	/// </summary>
	public void ChangeSensitivity(){

		if (sensitivity == 0){
			sensitivity = 2;
		}else
        {
			sensitivity = 0;
		}

		ChangeToggle (sensitivity);

		GameSettings.SetSensitivity(sensitivity);
        
        UISoundLibrary.PlayDown();
		//will give a change to the actual text if in settings
		SettingsTooltip.ChangeText("Control sensitivity is set to " + (toggle.isOn ? "High" : "Low"));
	}
}
