/*
 * Fills a mission briefing from the hero's current mission each time it is enabled. It shows the
 * area and mission names, the high score, one star row per goal, the last goal as the secondary
 * target line, an optional tip and a special description. Saved stars are used up one per row to
 * choose a complete or incomplete sprite. Survive-time goals are shown as minutes and seconds.
 */
using UnityEngine;

public class GameIntroSplash : MonoBehaviour
{
	public TextMesh textLevelArea;
	public TextMesh textMissionLevel;
	public TextMesh textHighscore;
	public TextMesh textMissionMain;
	public TextMesh textMissionSecondary;
	public TextMesh textMissionSpecial;
	public GameObject textTipParent;
	public TextMesh textTip;
	public TextMesh[] textStars;
	public Sprite starComplete;
	public Sprite starIncomplete;
	public SpriteRenderer[] sliderStars;

	private void OnEnable()
	{
		this.Open(RunnerHero.current.GetMission());
	}

	public void Open(MissionMapSettings missionSettings)
	{
		if ((Object) this.textLevelArea != (Object) null)
			this.textLevelArea.text = MissionWindow.GetAreaName(missionSettings.GetAreaNumber());
		if ((Object) this.textMissionLevel != (Object) null)
			this.textMissionLevel.text = "Mission " + missionSettings.missionId;
		ScoreTable.Init();
		if ((Object) this.textHighscore != (Object) null)
			this.textHighscore.text = ScoreTable.HighScore.ToString("n0");
		if ((Object) this.textMissionMain != (Object) null)
			this.textMissionMain.text = MissionWindow.GetMissionMainName(missionSettings.GetMissionType(), missionSettings.GetMissionTypeSecondary());
		// The tip panel is hidden first and shown again only when the mission has tip text.
		this.textTipParent.SetActive(false);
		MissionDetail[] missionDetails = new MissionDetail[missionSettings.GetMissionGoal().Length];
		float savedStars = MissionWindow.GetSavedStars(missionSettings.missionId);
		// sliderStars is indexed without a check, so it needs at least as many entries as there
		// are goals; textStars is bounds-checked below.
		for (int index = 0; index < missionDetails.Length; ++index)
		{
			// Saved stars drop by one per row, so 2.5 saved gives complete rows 0 and 1, while row
			// 2, with 0.5 left, stays incomplete.
			if (savedStars >= 1f)
				this.sliderStars[index].sprite = this.starComplete;
			else if (savedStars > 0f)
				this.sliderStars[index].sprite = this.starIncomplete;
			else
				this.sliderStars[index].sprite = this.starIncomplete;
			--savedStars;
			// Each detail copies the mission types and one goal value; it is used only for its
			// prefix and suffix text.
			missionDetails[index] = new MissionDetail(missionSettings.GetMissionType(), missionSettings.GetMissionTypeSecondary(), 0, missionSettings.GetMissionGoal()[index], false);
			if (index < this.textStars.Length && (Object) this.textStars[index] != (Object) null)
			{
				if (missionSettings.GetMissionType() == MissionType.SurviveTime)
				{
					int goalSeconds = missionSettings.GetMissionGoal()[index];
					// For example, 125 seconds becomes 2 minutes and 5 seconds and is shown as
					// 2:05 in red, followed by the suffix.
					int minutes = Mathf.FloorToInt(goalSeconds / 60f);
					int seconds = Mathf.FloorToInt(goalSeconds - minutes * 60);
					string timeText = string.Format("{0:0}:{1:00}", minutes, seconds);
					this.textStars[index].text = "<color=#ff0000>" + timeText + "</color> " + missionDetails[index].GetSuffix();
				}
				else
					this.textStars[index].text = "<color=#ff0000>" + missionSettings.GetMissionGoal()[index].ToString("n0") + "</color> " + missionDetails[index].GetSuffix();
			}
		}
		// The secondary line uses the last goal; an empty goal array makes this index -1 and
		// throws.
		MissionDetail missionDetail = missionDetails[missionSettings.GetMissionGoal().Length - 1];
		string prefix = missionDetail.GetPrefix() + " <color=#ff0000>";
		string suffix = "</color> " + missionDetail.GetSuffix();
		if ((Object) this.textMissionSecondary != (Object) null)
		{
			if (missionDetail.missionType == MissionType.SurviveTime)
			{
				int goalValue = missionDetail.goalValue;
				int minutes = Mathf.FloorToInt(goalValue / 60f);
				int seconds = Mathf.FloorToInt(goalValue - minutes * 60);
				string timeText = string.Format("{0:0}:{1:00}", minutes, seconds);
				this.textMissionSecondary.text = prefix + timeText + suffix;
			}
			else
				this.textMissionSecondary.text = prefix + missionDetail.goalValue.ToString("n0") + suffix;
		}
		// Any tip that is not the empty string, null included, re-enables the panel hidden above.
		if (missionSettings.missionMapDetails.missionTip != string.Empty)
		{
			this.textTipParent.SetActive(true);
			this.textTip.text = missionSettings.missionMapDetails.missionTip;
		}
		// The special line is shown only when the map details carry a special, and its description
		// fills the text.
		if ((Object) missionSettings.missionMapDetails.special != (Object) null)
			this.textMissionSpecial.gameObject.SetActive(true);
		else
			this.textMissionSpecial.gameObject.SetActive(false);
		if (!((Object) missionSettings.missionMapDetails.special != (Object) null))
			return;
		this.textMissionSpecial.text = missionSettings.missionMapDetails.special.description;
	}
}
