using UnityEngine;
using UnityEngine.UI;

public class SettingsTooltip : MonoBehaviour {
	
	public static SettingsTooltip current;
	
	/// <summary>
	/// Unity runs the constructor when it creates the component, so current is set even if the
	/// object starts inactive and Awake never runs.
	/// </summary>
	public SettingsTooltip () {
		current = this;
	}
	public Text text;
	
	public void Awake()
	{
		text.text = "Tap icons to toggle settings";
	}
	
	/// <summary>
	/// Swallows the null reference thrown when no tooltip exists or its text field is unassigned.
	/// </summary>
	public static void ChangeText(string tooltip)
	{
		//we had a static class helper here, as wll as this allows this to be accessed even if gameobject is not active!
		//which is good
		try
		{
			current.ChangeTextNonStatic(tooltip);
		}
		catch(System.NullReferenceException)
		{
		}
	}
	
	public void ChangeTextNonStatic(string tooltip)
	{
		text.text = tooltip;
	}
	
	void OnEnable()
	{
		// Runs after Awake, so every enable starts with empty text.
		text.text = string.Empty;
	}

}
