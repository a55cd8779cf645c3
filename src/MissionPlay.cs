/*
 * Starts a mission scene. SetTransition points the shared intro transition at this object with the
 * OpenMission name, and OpenMission loads the mission MissionWindow.current shows. LoadMission
 * stores the selected mission, reinitialises buff, settings and score state, opens a fresh
 * analytics record and loads a scene chosen by area.
 */
using UnityEngine;

public class MissionPlay : MonoBehaviour 
{
	public void SetTransition ()
	{
		transitionAnimation = IntroAPI.Instance.transitionAnimation;
		transitionAnimation.UpdateGameObject (this.gameObject);
		transitionAnimation.UpdateFunction ("OpenMission");
		transitionAnimation.gameObject.SetActive(true);
	}

	public TransitionAnimation transitionAnimation;
	public void TransitionInvoke() {
		OpenMission();
	}

	public void OpenMission ()
	{
		LoadMission(MissionWindow.current.missionLevelSettings);
	}
	
	public static void LoadMission (MissionMapSettings mission)
	{
        if (mission == null)
        {
            return;
        }
		TutorialObject.tutorialSkip = true;
		RunnerHero.SelectedMission = mission;
		BuffSkill.Init();

		GameSettings.Init();
		ScoreTable.Init();

		Debug.Log ("ANALYTICS: Creating new gameplaySession");
		AnalyticsSystem.currentGamePlay = new GamePlayAnalytics ();
		AnalyticsSystem.currentGamePlay.MissionNumber = mission.missionId;
		AnalyticsSystem.currentGamePlay.IsMissionReplay = MissionChecker.HasMissionBeenPlayed(AnalyticsSystem.currentGamePlay.MissionNumber);
		AnalyticsSystem.currentGamePlay.NumberOfRevives = 0;
		AnalyticsSystem.currentGamePlay.CharacterUsed = PlayerPrefs.GetInt ("EQUIPPED_" + "Character");
		AnalyticsSystem.currentGamePlay.WeaponUsed = PlayerPrefs.GetInt ("EQUIPPED_" + Equipment.Sword);
		
		AnalyticsSystem.currentGamePlay.EarnedRubies = 0;
		AnalyticsSystem.currentGamePlay.EarnedSakura = 0;

		// The costume copy runs only from the title screen; a null reference along the chain is
		// logged and the load continues.
		try
		{
			if(TitleScreen.sceneAtTitleScreen && TitleScreen.current != null && TitleScreen.current.character != null)
			{
				MainCharacterModel.selectedCostume = TitleScreen.current.character.costumeSource[TitleScreen.current.character.currentCharacter].GetComponent<PlayerCostume>();
			}
		}
		catch(System.NullReferenceException e)
		{
			Debug.Log(e.ToString());
		}

        // Checks run from widest to narrowest, so the last match wins: areas 0 to 2 load scene 4,
        // 3 to 5 scene 5, 6 to 8 scene 6; area 4 passes the 8 and 5 checks and ends on 5.
        int sceneIndex = 4;

        if (mission.GetAreaNumber() <= 8)
        {
            sceneIndex = 6;
        }
		if(mission.GetAreaNumber() <= 5)
		{
			sceneIndex = 5;
		}

        if (mission.GetAreaNumber() <= 2)
        {
            sceneIndex = 4;
        }


        LoadingScreen.LoadScene(sceneIndex);
	}
}
