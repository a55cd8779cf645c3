/*
 * Shows mission progress on the pause screen, adding what the current run has earned to each
 * mission's stored value. Awake first copies the run's counters from
 * RunnerHero.current.hudSystem.currentScore into a private snapshot, then sets the title and fills
 * the three rows. The rows read that snapshot, so the copy must come first. GetAddNumber maps a
 * mission type to the matching counter and, when asked, zeroes the counter it used in the table it
 * was given, which here is the snapshot. Nothing is saved; the stored mission values are only
 * read.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionPauseScreen : MonoBehaviour {
    public ProgressGui[] missionGui;
    public UnityEngine.UI.Text missionText;
    /// <summary>
    /// Snapshot of the run's counters. GetAddNumber zeroes fields of this copy as the rows are
    /// drawn.
    /// </summary>
    private ScoreTable endScore;

    /// <summary>
    /// Passes resetScore as true. Rows are drawn in order 0 to 2, so a counter is credited to the
    /// first row that reads it.
    /// </summary>
    private int GetAddNumber(MissionDetail mission)
    {
        return GetAddNumber(endScore, mission, mission.missionType, mission.missionTypeSecondary, true);
    }
    /// <summary>
    /// Returns the run's contribution to a mission of the given type. With resetScore, the counter
    /// is set to 0 after it is read, so a second mission of the same type gets 0. With
    /// collectableCount 30 and two Collect rows, the first row adds 30 and the second adds 0. Keys,
    /// and any type without a case, add 0.
    /// </summary>
    public static int GetAddNumber(ScoreTable endScore, MissionDetail mission, MissionType missionType, MissionType_Secondary missionTypeSecondary, bool resetScore)
    {
        int addNumber = 0;
        switch (missionType)
        {

            case MissionType.Collect:
                addNumber += endScore.collectableCount;
                if (resetScore)
                {
                    endScore.collectableCount = 0;
                }
                break;
            case MissionType.Bash:
                addNumber += endScore.bashed;
                if (resetScore)
                {
                    endScore.bashed = 0;
                }
                break;
            case MissionType.PowerUp:
                addNumber += endScore.powerups;
                if (resetScore)
                {
                    endScore.powerups = 0;
                }
                break;
            case MissionType.Revive:
                addNumber += endScore.revive;
                if (resetScore)
                {
                    endScore.revive = 0;
                }
                break;
            case MissionType.Sakura:
                addNumber += endScore.sakuraCount;
                if (resetScore)
                {
                    endScore.sakuraCount = 0;
                }
                break;
            case MissionType.Keys:
                break;
            case MissionType.UseSkill:
                addNumber += endScore.activeSkillUse;
                if (resetScore)
                {
                    endScore.activeSkillUse = 0;
                }
                break;
            case MissionType.Kill:
                // The secondary type picks which kill counter is read; any other secondary value
                // reads the overall killCount.
                switch (missionTypeSecondary)
                {
                    case MissionType_Secondary.Berserker:
                        addNumber += endScore.killCountBerserker;
                        break;
                    case MissionType_Secondary.Jumper:
                        addNumber += endScore.killCountJumper;
                        break;
                    case MissionType_Secondary.SuddenMook:
                        addNumber += endScore.killCountSuddenMook;
                        break;
                    default:
                        addNumber += endScore.killCount;
                        break;
                }
                if (resetScore)
                {
                    endScore.killCount = 0;
                }
                break;
            case MissionType.Shuriken:
                addNumber += endScore.killShurikenCount;
                break;
            case MissionType.SwipeKill:
                addNumber += endScore.killSwipeSlash;
                break;
            case MissionType.Score:
                addNumber += (int)endScore.currentScore;
                if (resetScore)
                {
                    endScore.currentScore = 0;
                }
                break;
            case MissionType.SurviveTime:
                addNumber += (int)endScore.time;
                break;
            case MissionType.Distance:
                addNumber += (int)endScore.distanceCount;
                if (resetScore)
                {
                    endScore.distanceCount = 0;
                }
                break;
            case MissionType.Multiplier:
                // Lowers the record by one, and by one more when the result is above 1. A record
                // of 5 gives 4 and then 3, while a record of 2 gives 1.
                addNumber += endScore.multiplierRecord - 1;
                if (addNumber > 1)
                {
                    addNumber -= 1;
                }
                if (resetScore)
                {
                    endScore.multiplierRecord = 0;
                }
                break;
            case MissionType.EvadeEnemies:
                addNumber += endScore.evadeEnemies;
                if (resetScore)
                {
                    endScore.evadeEnemies = 0;
                }
                break;
            case MissionType.RunWithoutRubies:
                addNumber += (int)endScore.runWithoutRubies;
                if (resetScore)
                {
                    endScore.runWithoutRubies = 0;
                }
                break;
            case MissionType.Boss:
                addNumber += endScore.bossCount;
                if (resetScore)
                {
                    endScore.bossCount = 0;
                }
                break;
            case MissionType.Jump:
                addNumber += endScore.jumpCount;
                if (resetScore)
                {
                    endScore.jumpCount = 0;
                }
                break;
            case MissionType.Slide:
                addNumber += endScore.slideCount;
                if (resetScore)
                {
                    endScore.slideCount = 0;
                }
                break;
            case MissionType.Upgrade:
                // Returns the current buff level directly and skips the rest of the method, so the
                // reset flag has no effect here. An unmatched secondary value breaks out with 0.
                switch (missionTypeSecondary)
                {
                    case MissionType_Secondary.BuffMagnet:
                        return BuffSkill.GetBuffLevel(BuffSkills.Magnet);
                    case MissionType_Secondary.BuffMultiplier:
                        return BuffSkill.GetBuffLevel(BuffSkills.ComboMaker);
                    case MissionType_Secondary.BuffShuriken:
                        return BuffSkill.GetBuffLevel(BuffSkills.UnlimitedShuriken);
                    case MissionType_Secondary.BuffSpeed:
                        return BuffSkill.GetBuffLevel(BuffSkills.SpeedUp);
                }
                break;

        }
        return addNumber;
    }

    void Awake()
    {
        // Copies each field one by one into a new table, so the resets made by GetAddNumber assign
        // to this table's fields and not to the HUD table's.
        endScore = new ScoreTable();
        endScore.collectableCount = RunnerHero.current.hudSystem.currentScore.collectableCount;
        endScore.sakuraCount = RunnerHero.current.hudSystem.currentScore.sakuraCount;
        endScore.currentScore = RunnerHero.current.hudSystem.currentScore.currentScore;

        endScore.killCount = RunnerHero.current.hudSystem.currentScore.killCount;
        endScore.killCountBerserker = RunnerHero.current.hudSystem.currentScore.killCountBerserker;
        endScore.killCountJumper = RunnerHero.current.hudSystem.currentScore.killCountJumper;
        endScore.killCountSuddenMook = RunnerHero.current.hudSystem.currentScore.killCountSuddenMook;
        endScore.killShurikenCount = RunnerHero.current.hudSystem.currentScore.killShurikenCount;
        endScore.killSwipeSlash = RunnerHero.current.hudSystem.currentScore.killSwipeSlash;
        endScore.time = RunnerHero.current.hudSystem.currentScore.time;
        endScore.bossCount = RunnerHero.current.hudSystem.currentScore.bossCount;
        endScore.jumpCount = RunnerHero.current.hudSystem.currentScore.jumpCount;
        endScore.distanceCount = RunnerHero.current.hudSystem.currentScore.distanceCount;
        endScore.slideCount = RunnerHero.current.hudSystem.currentScore.slideCount;


        endScore.runWithoutRubies = RunnerHero.current.hudSystem.currentScore.runWithoutRubies;
        endScore.evadeEnemies = RunnerHero.current.hudSystem.currentScore.evadeEnemies;
        endScore.multiplierRecord = RunnerHero.current.hudSystem.currentScore.multiplierRecord;

        endScore.bashed = RunnerHero.current.hudSystem.currentScore.bashed;
        endScore.powerups = RunnerHero.current.hudSystem.currentScore.powerups;
        endScore.revive = RunnerHero.current.hudSystem.currentScore.revive;
        endScore.activeSkillUse = RunnerHero.current.hudSystem.currentScore.activeSkillUse;

        // MissionMax also runs MissionDetail.Init, so MissionLevel is loaded before the title
        // reads it. The title counts missions from 1.
        if (MissionDetail.MissionMax())
        {
            missionText.text = "All Done";
        }
        else
        {
            missionText.text = "Mission " + (MissionDetail.MissionLevel + 1);
        }
        InitScreen();
    }

    /// <summary>
    /// Replaces the header with a fixed phrase for Tutorial and Upgrade missions and leaves it
    /// unchanged for other types.
    /// </summary>
    private void SetSpecialText(UnityEngine.UI.Text text, MissionDetail mission)
    {
        switch (mission.missionType)
        {
            case MissionType.Tutorial:
                text.text = "Finish Tutorial";
                break;
            case MissionType.Upgrade:
                text.text = "Upgrade ";
                switch (mission.missionTypeSecondary)
                {
                    case MissionType_Secondary.BuffMagnet:
                        text.text += "Magnetic Shield";
                        break;
                    case MissionType_Secondary.BuffMultiplier:
                        text.text += "Multiplier";
                        break;
                    case MissionType_Secondary.BuffShuriken:
                        text.text += "Shuriken";
                        break;
                    case MissionType_Secondary.BuffSpeed:
                        text.text += "Speed";
                        break;
                }
                break;
        }
    }


    void InitScreen(int i)
    {
        MissionDetail mission = MissionDetail.GetMission(i);
        // Starts from the stored progress and adds this run's count. The types below reset the
        // stored part to 0, so only the run's value counts for them.
        int completeScore = mission.currentValue;
        int addNumber = GetAddNumber(mission);
        switch (mission.missionType)
        {
            case MissionType.Score:
            case MissionType.Multiplier:
            case MissionType.RunWithoutRubies:
                completeScore = 0;
                break;
            // The buff level is the progress itself, so the stored progress is not added to it.
            case MissionType.Upgrade:
                completeScore = 0;
                break;
            case MissionType.Unlock:
                break;
            case MissionType.Tutorial:
                // A Tutorial row adds up to 2 before the clamp, so with a goal of 1 or 2 it reads
                // as complete.
                addNumber = 1;
                completeScore = 1;
                break;
        }
        float finalScore = completeScore + addNumber;
        // Clamped so the remaining count never falls below 0 and the bar never goes past full.
        if (finalScore > mission.goalValue)
        {
            finalScore = mission.goalValue;
        }
        // Example: a goal of 500, with 300 stored and 150 this run, gives finalScore 450, so the
        // header shows 50 in red and the bar is at 0.9.
        string text = mission.GetPrefix() + " <color=#ff0000>" + (mission.goalValue - finalScore) + "</color> " + mission.GetSuffix();
        missionGui[i].headerText.text = text;
        float progress = finalScore / mission.goalValue;
        missionGui[i].UpdateBar(progress);
        progress *= 100;
        // The value is truncated rather than rounded, so 99.9 shows as "99%". A full bar shows
        // "100" without the percent sign.
        missionGui[i].secondaryText.text = ((int)progress).ToString();
        if ((int)progress < 100)
        {
            missionGui[i].secondaryText.text += "%";
        }
        // Called last so that its text replaces the header written above.
        SetSpecialText(missionGui[i].headerText, mission);
    }

    void InitScreen()
    {
        // Always draws three rows, so missionGui needs at least three entries.
        for (int i = 0; i < 3; i++)
        {
            InitScreen(i);
        }
    }

}
