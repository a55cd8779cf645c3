using UnityEngine;

public class ResetGameSettings : MonoBehaviour
{
    public void ResetData()
    {
        // This erases all saved progress, unlocks and purchase flags before quitting; the totals and the analytics
        // records in memory are reloaded from the emptied prefs, or the save on quit would write them back.
        PlayerPrefs.DeleteAll();
        ScoreTable.LoadData();
        AnalyticsSystem.Instance.InitializeAchievementTypeAccumulated(true);
        Application.Quit();
    }
}
