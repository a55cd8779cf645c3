/*
 * Startup scene controller. Awake initializes scores, caps the frame rate, creates a persistent
 * API object, loads the character save and then branches on first versus returning launch. A first
 * launch plays the logo intro, and Update loads scene index 2 on the second frame. A returning
 * launch picks an unplayed mission and loads that chapter's system scene at once.
 */
using UnityEngine;

public class GameIntroScreen : MonoBehaviour
{
	private bool firstFrame = true;
	public GameObject logoIntro;
	public GameObject introAPI;
	public MissionMapSettings missionMapSettingsForced;
	public bool forceTutorial;
	public bool forceFirstPlay;
	public bool forceNoQuick;
	public CharacterLoader characterLoader;

	public enum GameState { SequenceTutorial_0 }

	/// <summary>
	/// A first launch is detected by the missing TimesAppOpened key; MoveList.EndTutorial creates
	/// it, and later launches increment it here.
	/// </summary>
	private void Awake()
	{
		ScoreTable.Init();
		Application.targetFrameRate = 60;
		
		this.loadAPI();
		this.characterLoader.LoadCharacterSave();
		if (this.forceNoQuick)
			RunnerHero.quickStartGame = false;
		string key = "TimesAppOpened";
		if (!PlayerPrefs.HasKey(key))
		{
			GameObject intro = Instantiate<GameObject>(this.logoIntro);
			intro.GetComponent<LoadingIntro>().DontTransitionToSecond();
			RunnerHero.FirstPlay = true;
			TutorialObject.tutorialSkip = false;
			AdditiveLoadSystem.isIntroLoad = false;
		}
		else
		{
			RunnerHero.FirstPlay = false;
			PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + 1);
			// The selected mission must be set here because its area picks the chapter scene
			// below.
			RunnerHero.SelectedMission = MissionFullList.GetUnplayedMissionStatic();
			Debug.Log("Selected Mission is " + RunnerHero.SelectedMission.missionId);
			if ((Object) RunnerHero.SelectedMission.missionMapDetails.special != (Object) null)
			{
			}
			string systemScene = GetSystemScene(RunnerHero.SelectedMission.GetAreaNumber());
			Application.LoadLevel(systemScene);
			RunnerHero.quickStartGame = true;
		}
		Time.timeScale = 1f;
	}

	 static public string GetSystemScene(int area)
    {
		// Areas up to 2 use chapter 1, 3 to 5 use chapter 2, and 6 to 8 use chapter 3; anything
		// above 8 falls back to chapter 1.
		if (area <= 2)
		{
			return "Additive Load System Chapter 1";
		}
		else if (area <= 5)
		{
			return "Additive Load System Chapter 2";
		}
		else if (area <= 8)
		{
			return "Additive Load System Chapter 3";
		}
		return "Additive Load System Chapter 1";
	}

	private void loadAPI()
	{
		GameObject api = Instantiate<GameObject>(introAPI);
		// Kept across scene loads, so the API object survives the level loads this component
		// triggers.
		DontDestroyOnLoad(api);
	}

	private void Update()
	{
		// Skipping the first frame delays the tutorial scene load until one frame after Awake.
		if (this.firstFrame)
		{
			this.firstFrame = false;
		}
		else
		{
			if (!RunnerHero.FirstPlay)
				return;
			Application.LoadLevel(2);
			this.enabled = false;
		}
	}
}
