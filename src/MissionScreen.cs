/*
 * Shows the three missions' stored progress on the menu, along with the high score and distance.
 * Awake loads the saved scores and fills the rows once. Each OnEnable switches between the active
 * and finished mission panels and refreshes the high scores.
 */
using UnityEngine;

public class MissionScreen : MonoBehaviour {
    public TextMesh leaderScore;
    public TextMesh leaderDistance;
    public ProgressGui levelGui;
    public ProgressGui[] missionGui;
    public AlertGui alertGui;
    public Transform MissionsOn;
    public Transform MissionsOff;

    private ScoreTable endScore;
    private bool skipScoreTransition;

    void MissionSetActive(bool active)
    {
        MissionsOn.gameObject.SetActive(active);
        MissionsOff.gameObject.SetActive(!active);
    }

    void OnEnable()
    {

        MissionSetActive(!MissionDetail.MissionMax());
        UpdateHighscore();
    }


    void Awake()
    {
        ScoreTable.LoadData();

        InitScreen();
    }

    public static string GetHeaderText(MissionDetail mission)
    {
        // The remaining count is the goal minus the stored progress, so a goal of 50 with 20 done
        // shows 30.
        string text = mission.GetPrefix() + " <color=#ff0000>" + (mission.goalValue - mission.currentValue) + "</color> " + mission.GetSuffix();
        return text;
    }

    void InitScreen(int i)
    {
        MissionDetail mission = MissionDetail.GetMission(i);
        missionGui[i].headerText.text = GetHeaderText(mission);
        // Uses float division, so 20 of 50 gives 0.4 and the text "40%". Exactly 100 shows without
        // the percent sign.
        float progress = (float)mission.currentValue / (float)mission.goalValue;
        missionGui[i].UpdateBar(progress);
        progress *= 100;
        if ((int)progress == 100)
        {
            missionGui[i].secondaryText.text = ((int)progress).ToString();
        }
        else
        {
            missionGui[i].secondaryText.text = (int)progress + "%";
        }
    }

    void InitScreen()
    {
        for (int i = 0; i < 3; i++)
        {
            InitScreen(i);
        }
    }

    void UpdateHighscore()
    {
        leaderScore.text = ScoreTable.HighScore.ToString();
        leaderDistance.text = ScoreTable.HighDistance.ToString();
    }
}
