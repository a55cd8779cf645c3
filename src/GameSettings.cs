/*
 * Static store for player options, kept in PlayerPrefs under keys prefixed with Settings. Every
 * getter first runs Init, which loads each value once and writes a default for any missing key.
 * Setters update the cached field and save only when the value changes.
 */
using UnityEngine;

public static class GameSettings
{
	private static bool Initialized;
	private static bool Music;
	private static bool Sound;
	private static bool GodMode;
	private static bool Vibrate;
	private static int Sensitivity;
	/// <summary>
	/// Default that LoadInt uses for a missing key; Init changes it per setting and then restores
	/// 1.
	/// </summary>
	private static int defaultValue = 1;

	public static void Init()
	{
		if (GameSettings.Initialized)
			return;
		GameSettings.Music = GameSettings.LoadBool("Music");
		GameSettings.Sound = GameSettings.LoadBool("Sound");
		GameSettings.Vibrate = GameSettings.LoadBool("Vibrate");
		// Sensitivity defaults to 2 and GodMode to 0, while Music, Sound and Vibrate default to 1,
		// which LoadBool reads as on.
		GameSettings.defaultValue = 2;
		GameSettings.Sensitivity = GameSettings.LoadInt("Sensitivity");
		GameSettings.defaultValue = 0;
		GameSettings.GodMode = GameSettings.LoadBool("GodMode");
		GameSettings.defaultValue = 1;
		GameSettings.Initialized = true;
		PlayerPrefs.Save();
	}

	private static bool LoadBool(string variable)
	{
		// Only a stored 1 counts as true; any other number, such as 2, reads as false.
		return GameSettings.LoadInt(variable) == 1;
	}

	private static int LoadInt(string variable)
	{
		string key = "Settings" + variable;
		if (RunnerHero.DebugMode)
			Debug.Log("Loading " + key);
		if (PlayerPrefs.HasKey(key))
			return PlayerPrefs.GetInt(key);
		// A missing key is written with the current default, so later launches read the stored
		// value back.
		PlayerPrefs.SetInt(key, GameSettings.defaultValue);
		return GameSettings.defaultValue;
	}

	private static void Set(ref int variable, string varname, int value)
	{
		if (RunnerHero.DebugMode)
			Debug.Log("Set " + varname + " " + variable + " " + variable + " " + value);
		// An unchanged value skips both the write and the save.
		if (variable == value)
			return;
		variable = value;
		// The prefix added here matches the key that LoadInt reads.
		varname = "Settings" + varname;
		if (RunnerHero.DebugMode)
			Debug.Log("Set " + varname + " " + variable);
		PlayerPrefs.SetInt(varname, value);
		PlayerPrefs.Save();
	}

	private static void Set(ref bool variable, string varname, bool value)
	{
		if (variable == value)
			return;
		variable = value;
		varname = "Settings" + varname;
		if (RunnerHero.DebugMode)
			Debug.Log("Set " + varname + " " + variable);
		// Stores true as 1 and false as 0, matching the one value LoadBool accepts as true.
		PlayerPrefs.SetInt(varname, value ? 1 : 0);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The field is passed by reference and read after Init runs, so the very first getter call
	/// returns the saved value.
	/// </summary>
	private static bool GetObj(ref bool setting)
	{
		GameSettings.Init();
		return setting;
	}

	private static int GetObj(ref int setting)
	{
		GameSettings.Init();
		return setting;
	}

	public static bool GetMusic()
	{
		return GameSettings.GetObj(ref GameSettings.Music);
	}

	public static bool GetSound()
	{
		return GameSettings.GetObj(ref GameSettings.Sound);
	}

	public static bool GetVibrate()
	{
		return GameSettings.GetObj(ref GameSettings.Vibrate);
	}

	public static bool GetGodMode()
	{
		return GameSettings.GetObj(ref GameSettings.GodMode);
	}

	public static int GetSensitivity()
	{
		return GameSettings.GetObj(ref GameSettings.Sensitivity);
	}

	public static void SetMusic(bool value)
	{
		GameSettings.Set(ref GameSettings.Music, "Music", value);
	}

	public static void SetSound(bool value)
	{
		GameSettings.Set(ref GameSettings.Sound, "Sound", value);
	}

	public static void SetVibrate(bool value)
	{
		GameSettings.Set(ref GameSettings.Vibrate, "Vibrate", value);
	}

	public static void SetGodMode(bool value)
	{
		GameSettings.Set(ref GameSettings.GodMode, "GodMode", value);
	}

	public static void SetSensitivity(int value)
	{
		GameSettings.Set(ref GameSettings.Sensitivity, "Sensitivity", value);
	}
}
