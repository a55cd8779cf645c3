/*
 * Fills the mission detail panel for one MissionMapSettings. On enable it shows
 * missionLevelSettings, or the mission from GetUnplayedMissionStatic when none is set.
 * LoadMissionMapSettings writes the area and mission labels, high score, per-star goal texts,
 * slider fills from saved stars, the main and red-highlighted secondary goal, the skip button and
 * the special description. SkipMission opens a popup whose button runs UnlockStars, which spends
 * skipPrice and saves three stars.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionWindow : MonoBehaviour 
{
	/// <summary>
	/// Awake and OnEnable both make this window current, so MissionPlay.OpenMission loads from
	/// whichever was enabled last.
	/// </summary>
	public static MissionWindow current;

    public MissionWindow ()
    {
        current = this;
    }

	public void Awake ()
	{
		if(current == null || current != this)
		{
			current = this;
		}
	}

	public MissionMapSettings missionLevelSettings;

	//Top Headline

	public Text textLevelArea;
	public Text textMissionLevel;

	//Status of Missions
	public Text textHighscore;

	//Main Quest

	public Text textMissionMain;
	public Text textMissionSecondary;

	//Special

	public Text textMissionSpecial;

	//Main Icon

	public MissionIcon imageMission;

	//Play Quest

	public GameObject skipButton;
    public Text skipButtonText;

	public Text[] textStars;
	public Slider[] sliderStars;

	public MissionPlayLatest missionPlayLatest;

	public bool titleScreen = true;

	/// <summary>
	/// Maps a GetAreaNumber result to its display name; values outside 0 to 8 fall back to Level
	/// plus the number.
	/// </summary>
	public static string GetAreaName (int level)
	{
		switch (level)
		{
			case 0:
				return "Catacombs";
			case 1:
				return "Encampment";
			case 2:
				return "Forest";
			case 3:
				return "Grass Fields";
			case 4:
				return "Feudal Town";
			case 5:
				return "Waterfront";
			case 6:
				return "Trenches";
			case 7:
				return "Ramparts";
			case 8:
				return "Castle Keep";
		}

		return "Level " + level;
	}

    /// <summary>
    /// The secondary type matters only for Kill, where Berserker, Jumper and SuddenMook get their
    /// own labels; unlisted types fall back to the enum name.
    /// </summary>
    public static string GetMissionMainName(MissionType missionType, MissionType_Secondary missionTypeSecondary)
    {
        switch (missionType)
        {
            case MissionType.Collect:
                return "Collect";
            case MissionType.Bash:
                return "Bash";
            case MissionType.PowerUp:
                return "Get Boost";
            case MissionType.Kill:
                if (missionTypeSecondary == MissionType_Secondary.Berserker)
                {
                    return "Berserker";
                }

				if (missionTypeSecondary == MissionType_Secondary.Jumper)
                {
                    return "Jumper";
                }

                if (missionTypeSecondary == MissionType_Secondary.SuddenMook)
                {
                    return "Sudden Ninjas";
                }
                return "Beat";
            case MissionType.Boss:
                return "Boss";
            case MissionType.Jump:
                return "Jump";
            case MissionType.Slide:
                return "Slide";
            case MissionType.Score:
                return "Score";
            case MissionType.UseMoney:
                return "Spend";
            case MissionType.SurviveTime:
                return "Survive";
            case MissionType.Shuriken:
                return "Shuriken";
             case MissionType.SwipeKill:
                return "Swipe Kill";
             case MissionType.Distance:
                return "Distance";
			case MissionType.EvadeEnemies:
                return "Avoid";
			case MissionType.Multiplier:
                return "Combo";
			case MissionType.Sakura:
                return "Sakura";
			case MissionType.UseSkill:
				return "Use Skill";
        }

        return missionType.ToString();
    }

	private void OnEnable ()
    {
		if(current == null || current != this)
		{
			current = this;
		}

		// Only fills a missing selection, so a mission set earlier through SetMissionLevelSettings
		// stays shown.
		if(missionLevelSettings == null)
		{
			missionLevelSettings = MissionFullList.GetUnplayedMissionStatic();
		}

        LoadMissionMapSettings(missionLevelSettings);
    }

    public void SetMissionLevelSettings(int missionId)
    {
        missionLevelSettings = MissionFullList.GetMission (missionId);
    }
    
    public static float GetSavedStars(int missionNumber)
    {
        return MissionChecker.GetMissionStars(missionNumber);
    }

    public void LoadMissionMapSettings(MissionMapSettings missionSettings)
    {
		missionLevelSettings = missionSettings;

		textLevelArea.text = GetAreaName(missionSettings.GetAreaNumber());
		textMissionLevel.text = "Mission " + missionSettings.missionId;

		ScoreTable.Init();
		textHighscore.text = ScoreTable.HighScore.ToString("n0");

		textMissionMain.text = GetMissionMainName(missionSettings.GetMissionType(), missionSettings.GetMissionTypeSecondary());

		int[] goals = missionSettings.GetMissionGoal();
		// One detail per goal; textStars and sliderStars need at least goals.Length entries, and
		// goals needs at least one for lastDetail.
		MissionDetail[] details = new MissionDetail[goals.Length];
		float stars = (float)MissionChecker.GetMissionStars(missionSettings.missionId);

		for (int i = 0; i < details.Length; i++)
		{
			textStars[i].text = goals[i].ToString("n0");

			// Each star slider takes one of the saved stars, as GameIntroSplash does: 1 star fills only the first.
			if (stars - i >= 1f)
			{
				sliderStars[i].value = 1f;
			}
			else if (stars - i > 0f)
			{
				// A fractional count partly fills the next slider: 1.5 stars gives the second
				// slider 0.5.
				sliderStars[i].value = stars - i;
			}
			else
			{
				sliderStars[i].value = 0f;
			}

			details[i] = new MissionDetail(missionSettings.GetMissionType(), missionSettings.GetMissionTypeSecondary(), 0, goals[i], false);
		}

		// The last goal entry alone sets the secondary text, with its prefix and suffix around the
		// red value.
		MissionDetail lastDetail = details[goals.Length - 1];

		imageMission.ChangeIcon(missionSettings.GetMissionType(), missionSettings.GetMissionTypeSecondary());

		string prefix = lastDetail.GetPrefix() + " <color=#ff0000>";
		string suffix = "</color> " + lastDetail.GetSuffix();

		if (lastDetail.missionType == MissionType.SurviveTime)
		{
			int totalSeconds = lastDetail.goalValue;
			// Survive goals are seconds shown as m:ss, so 125 gives 2:05.
			int minutes = Mathf.FloorToInt(totalSeconds / 60f);
			int seconds = Mathf.FloorToInt(totalSeconds - minutes * 60);
			textMissionSecondary.text = prefix + string.Format("{0:0}:{1:00}", minutes, seconds) + suffix;
		}
		else
		{
			textMissionSecondary.text = prefix + lastDetail.goalValue.ToString("n0") + suffix;
		}

		// Any count other than exactly 3 stars shows the skip button with its price; 3 hides it.
		if (stars != 3)
		{
			if (skipButton != null)
			{
				skipButton.SetActive(true);
			}

			if (skipButtonText != null)
			{
				// Uses this window's own skipPrice field, 5000 formatted with group separators.
				skipButtonText.text = skipPrice.ToString("n0");
			}
		}
		else if (skipButton != null)
		{
			skipButton.SetActive(false);
		}

		MissionMapSpecialDetails special = missionSettings.missionMapDetails.special;

		if (textMissionSpecial)
		{
			textMissionSpecial.gameObject.SetActive(special != null);
		}

		// The description is written only when present; otherwise the label keeps its previous
		// text.
		if (special != null && textMissionSpecial != null && special.description != null)
		{
			textMissionSpecial.text = special.description;
		}
	}

	int skipPrice = 5000;

    public void UnlockStars()
    {
        // When spending fails, the stars stay unchanged and only the wrong sound and NoRubies
        // popup follow.
        if (ScoreTable.SpendCurrency(skipPrice) == false)
        {
			UISoundLibrary.PlayWrong();
			PopupManager.Instance.NoRubies.Open();
			return;
		}

		UISoundLibrary.PlayOkay();
		MissionChecker.SetStar(missionLevelSettings.missionId, 3);
		AnalyticsSystem.Instance.BoughtSkipMissions(missionLevelSettings.missionId);

		ScoreTable.loadedKeys = false;
		skipButton.SetActive (false);
        for (int i = 0; i < sliderStars.Length; i++)
        {
            sliderStars[i].value = 1;
        }
    }
    
    public void SkipMission ()
	{
        // With three stars already saved, the button is hidden and no popup opens.
        if (MissionChecker.GetMissionStars(missionLevelSettings.missionId) == 3)
        {
            skipButton.SetActive(false);
        }
        else
		{
            if(PopupManager.Instance)
            {
				// Old listeners are cleared first so repeated skips do not stack purchases; the
				// button then buys the stars and closes the popup, in that order.
				PopupManager.Instance.UnlockMission.specialButton.onClick.RemoveAllListeners();
				PopupManager.Instance.UnlockMission.specialButton.onClick.AddListener(() =>
				{
					UnlockStars();
				});
		
				PopupManager.Instance.UnlockMission.specialButton.onClick.AddListener(() =>
				{
					PopupManager.Instance.UnlockMission.Close();
				});

				PopupManager.Instance.UnlockMission.Open();
			}
		}
	}
}
