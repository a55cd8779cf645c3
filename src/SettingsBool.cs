/*
 * Binds one Toggle to the boolean game setting picked in settings: Awake copies the stored value
 * into the toggle, and ChangeSettings saves the toggle's state and posts a matching tooltip
 * message.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsBool : MonoBehaviour {

	public Toggle toggle;
	public BoolSettings settings;
	
	public enum BoolSettings
	{
		Sound,
		Music,
		GodMode,
		Sensitivity,
		Vibrate
	}
	
	public SettingsBool () {
		
	}

	public void Awake()
	{
		switch (settings)
		{
			//sound
			case BoolSettings.Sound:
			toggle.isOn = GameSettings.GetSound();
			break;
			
			//music
			case BoolSettings.Music:
			toggle.isOn = GameSettings.GetMusic();
			break;

			//godmode
			case BoolSettings.GodMode:
			toggle.isOn = GameSettings.GetGodMode();
			break;
			
			//vibrate
			case BoolSettings.Vibrate:
			toggle.isOn = GameSettings.GetVibrate();
			break;
		}
	}
	
	/// <summary>
	/// Reads toggle.isOn at call time, so it has to run after the toggle has changed, as it does
	/// when called from the toggle's value-changed event.
	/// </summary>
	public void ChangeSettings()
	{
		//just call settings change for whatever is needed
		switch (settings)
		{
			//sound
			case BoolSettings.Sound:
			GameSettings.SetSound(toggle.isOn);
			// ChangeText drops the message when SettingsTooltip.current is null, so this still
			// works with no tooltip present.
			SettingsTooltip.ChangeText("Sound Effects are now " + (toggle.isOn ? "On" : "Off"));
			break;
			
			//music
			case BoolSettings.Music:
			GameSettings.SetMusic(toggle.isOn);
			SettingsTooltip.ChangeText("Music is now " + (toggle.isOn ? "On" : "Off"));
			break;

			//godmode
			case BoolSettings.GodMode:
			GameSettings.SetGodMode(toggle.isOn);
			SettingsTooltip.ChangeText("God mode is now " + (toggle.isOn ? "On" : "Off"));
			break;
						
			//vibrate
			case BoolSettings.Vibrate:
			GameSettings.SetVibrate(toggle.isOn);
			SettingsTooltip.ChangeText("Vibrate is now " + (toggle.isOn ? "On" : "Off"));
			break;
		}
	}
}
