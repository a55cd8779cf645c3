using UnityEngine;
using UnityEngine.UI;

public class MissionPlayLatest : MonoBehaviour 
{
	public Text text;

	public TransitionAnimation transitionAnimation;

	public bool endScreen;

    public Text skipMissionPriceText;

	public void OpenFromPopup ()
	{
		EndScreenMission.endScreenMission.missionPlayLatest.GetComponent<Button>().onClick.Invoke();
	}

	public void ShareScrictFromPopup ()
	{
		EndScreenMission.endScreenMission.shareButton.onClick.Invoke();
	}

	public void Open () //GamePlay Menu
	{
        TutorialObject.tutorialSkip = true;

		RunnerHero.FirstPlay = false;
		MissionPlay.LoadMission(missionLatest);
	}

	public void TransitionInvoke() {
		Open();
	}

	public void SetTransition ()
	{
		transitionAnimation = IntroAPI.Instance.transitionAnimation;
		transitionAnimation.UpdateGameObject (this.gameObject);
		transitionAnimation.UpdateFunction ("Open");
		transitionAnimation.gameObject.SetActive(true);
	}

	public void InsufficientShuriken ()
	{
		PopupManager.Instance.MissionIsLocked.Open();
	}

	public MissionMapSettings missionLatest;
	
	int skipPrice;

	public bool Unlock (MissionMapSettings mission)
	{
		if(MissionLevelIcon.IsUnlockable(mission) == false)
		{
			return false;
		}
		
		ForceUnlock(mission, false);

		return true;
	}

	public void ForceUnlock (MissionMapSettings mission, bool buyStars)
	{
		if (mission == null)
		{
			foreach (MissionMapSettings missionMap in MissionFullList.Instance.mission)
			{
				if(missionMap.missionId == 1)
				{
					mission = missionMap;
					break;
				}
			}
		}

		justUnlocked = true;

		if (!MissionChecker.IsMissionUnlocked(mission.missionId))
		{
			MissionChecker.UnlockMission(mission.missionId);
		}

		if (buyStars == true)
		{
			MissionChecker.SetStar (mission.missionId, 3);
		}
	}

	public bool justUnlocked = false;

    public bool playedLatestMission;

    public void AlertUnlock()
    {
        if (IsLatestMissionPlayable() == true)
        {
            PopupManager.Instance.MissionUnlocked.Open();
            UISoundLibrary.PlayOkay();
        }
    }

	public bool IsLatestMissionPlayable ()
	{
		ScoreTable.loadedKeys = false;

        skipPrice = 5000;
        if (skipMissionPriceText != null)
        {
            skipMissionPriceText.text = skipPrice.ToString("N0");
        }

        MissionFullList.Instance.CheckAndUnlockNextMission(RunnerHero.current.GetMission().missionId);

        // With every mission unlocked there is no locked one, and the newest unlocked one is next.
        MissionMapSettings locked = MissionFullList.GetLockedMissionStatic();
        if (locked != null && locked.missionId -RunnerHero.current.GetMission().missionId <= 1)
        {
            missionLatest = locked;
        }
        else
        {
            missionLatest = MissionFullList.GetUnplayedMissionStatic();
        }

        if (MissionChecker.IsMissionUnlocked(missionLatest.missionId) == true)
        {
#if UNITY_IOS
            Vibration.Vibrate(200);
#endif
            return true;
        }

        PlayerPrefs.Save();
        return false;
	}
}
