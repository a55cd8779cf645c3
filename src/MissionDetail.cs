/*
 * Holds the game's three active missions and the level-based preset table that defines them, with
 * progress kept in PlayerPrefs. Init must run before the static state is read; the public static
 * entry points call it, and it loads MissionLevel once per session. GetMission builds each slot
 * lazily from GetPresetMission and the progress stored under "Mission{level}-{row}", and Save
 * writes that same key back. NextPreset advances the level, and GetPrefix and GetSuffix turn a
 * mission's type into the words around its remaining count.
 */
using UnityEngine;

public class MissionDetail {
    /// <summary>
    /// MissionMax reports all missions done once MissionLevel reaches this value.
    /// </summary>
    public static int MissionLevelAmount = 8;
    public static int MissionLevel;
    public int presetLevel;
    public int presetRow;

    public MissionType missionType;

    public MissionType_Secondary missionTypeSecondary = MissionType_Secondary.Mooks;

    public int currentValue;
    public int goalValue;

    public bool updated = true;
    public bool accumulated = true;

    /// <summary>
    /// Three slots indexed by row 0 to 2. The array is null until Init runs, and each entry stays
    /// null until GetMission or GetNewMission fills it.
    /// </summary>
    public static MissionDetail[] currentMission;

    public MissionDetail(MissionType missionType, MissionType_Secondary missionTypeSecondary, int currentValue, int goalValue, bool accumulated)
    {
        this.missionType = missionType;
        this.accumulated = accumulated;
        this.missionTypeSecondary = missionTypeSecondary;

        this.currentValue = currentValue;
        this.goalValue = goalValue;
        // Stored progress is clamped to the goal, so a current value of 700 with a goal of 500
        // becomes 500.
        if (this.currentValue > this.goalValue)
        {
            this.currentValue = this.goalValue;
        }
    }

    public static int GetPresetMissionReward()
    {
        Init();
        return GetPresetMissionReward(MissionLevel);
    }
    /// <summary>
    /// Levels 0 to 4 have fixed rewards, and any other level, including a negative one, earns 0.
    /// </summary>
    public static int GetPresetMissionReward(int missionLevel)
    {
        switch (missionLevel)
        {
            case 0: return 100;
            case 1: return 300;
            case 2: return 500;
            case 3: return 1000;
            case 4: return 1500;
        }
        return 0;
    }
    

    /// <summary>
    /// Returns {type, goal}, with an optional third entry for the secondary type and an optional
    /// fourth entry that GetNewMission reads as the accumulated flag. Levels 0 to 8 each have rows
    /// 0 to 2. Any other level falls through to the shared fallback rows below, and a row outside 0
    /// to 2 yields null.
    /// </summary>
    public static int[] GetPresetMission(int missionLevel, int missionRow)
    {
        switch (missionLevel)
        {

            case 0:
                switch (missionRow)
                {
                    case 0: return new int[]{ 15, 1};
                    case 1: return new int[]{ 9, 500};
                    case 2: return new int[]{ 1, 50};
                }
                break;
            case 1:
                switch (missionRow)
                {
                    case 0: return new int[]{ 0, 200};
                    case 1: return new int[]{ 16, 1};
                    case 2: return new int[]{ 11, 10};
                }
                break;
            case 2:
                switch (missionRow)
                {
                    case 0: return new int[]{ 17, 5};
                    case 1: return new int[]{ 3, 10};
                    case 2: return new int[]{ 4, 10};
                }
                break;
            case 3:
                switch (missionRow)
                {
                    case 0: return new int[]{ 8, 1, 11};
                    case 1: return new int[]{ 12, 10};
                    case 2: return new int[]{ 9, 600};
                }
                break;
            case 4:
                switch (missionRow)
                {
                    case 0: return new int[]{ 3, 50};
                    case 1: return new int[]{ 8, 1, 12};
                    case 2: return new int[]{ 1, 100};
                }
                break;
            case 5:
                switch (missionRow)
                {
                    case 0: return new int[]{ 6, 5000};
                    case 1: return new int[]{ 8, 1, 14};
                    case 2: return new int[]{ 13, 50};
                }
                break;
            case 6:
                switch (missionRow)
                {
                    case 0: return new int[]{ 8, 1, 13};
                    case 1: return new int[]{ 4, 50};
                    case 2: return new int[] { 18, 20 };
                }
                break;
            case 7:
                switch (missionRow)
                {
                    case 0: return new int[] { 6, 8000 };
                    case 1: return new int[] { 3, 50 };
                    case 2: return new int[] { 9, 750 };
                }
                break;
            case 8:
                switch (missionRow)
                {
                    case 0: return new int[] { 0, 2000 };
                    case 1: return new int[] { 1, 100 };
                    case 2: return new int[] { 11, 100 };
                }
                break;
        }

        // Reached for a level without its own case, or for an unknown row of a known level. In the
        // second case none of these rows match either, so the method returns null.
        switch (missionRow)
        {
            case 0: return new int[] { 25, 100 };
            case 1: return new int[] { 25, 50 };
            case 2: return new int[] { 25, 1 };
        }
        return null;
    }

    public static bool MissionMax()
    {
        Init();
        // True from level 8 on, which is when the menus show the missions as finished.
        return MissionLevel >= MissionLevelAmount;
    }

    public static MissionDetail GetMission(int i)
    {
        Init();
        // i must be 0, 1 or 2, the size of the slot array. A filled slot is returned as it is, so
        // its in-memory progress carries over between calls.
        if (currentMission[i] == null)
        {
            GetNewMission(i);
        }

        return currentMission[i];
    }
    public static void Init()
    {
        // Returns early after the first call, so MissionLevel is read from PlayerPrefs only once
        // and later changes come only through NextPreset.
        if (currentMission != null)
        {
            return;
        }
        currentMission = new MissionDetail[3];
        string missionKey = "MissionLevel";
        if (PlayerPrefs.HasKey(missionKey))
        {
            MissionLevel = PlayerPrefs.GetInt(missionKey);
        }
        else
        {
            // A missing key is seeded with 0 so that later reads find it.
            PlayerPrefs.SetInt(missionKey, 0);
            MissionLevel = 0;

        }

    }

    public void Save()
    {
        if (RunnerHero.DebugMode)
        {
            Debug.Log("Mission" + presetLevel + "-" + presetRow + " saving current value" + currentValue);
        }
        // Uses the same key format that GetPresetMissionCurrentValue reads, so the value saved
        // here is what a rebuilt slot starts with.
        string missionKey = "Mission" + presetLevel + "-" + presetRow;
        PlayerPrefs.SetInt(missionKey, currentValue);
        // PlayerPrefs.Save writes all pending changes to disk, including the level stored by
        // NextPreset.
        PlayerPrefs.Save();
    }

    public static void NextPreset()
    {
        // Only the level changes here. Slots already in currentMission keep their old missions
        // until GetNewMission is called for each row.
        MissionLevel++;

        string missionKey = "MissionLevel";
        // Stored without PlayerPrefs.Save, so it reaches disk at the next save, such as the one in
        // Save.
        PlayerPrefs.SetInt(missionKey, MissionLevel);
    }

    public static MissionDetail GetNewMission(int i)
    {
        Init();
        int[] preset = GetPresetMission(MissionLevel, i);
        // A fourth preset entry equal to 1 marks the mission as not accumulated; any shorter
        // preset is accumulated.
        bool accumulated = (preset.Length >= 4 && preset[3] == 1) ? 
            false : true;
        // Example: level 3, row 0 gives {8, 1, 11}, so the type is (MissionType)8, the secondary
        // is (MissionType_Secondary)11 and the goal is 1. Two-entry presets use secondary 0. The
        // start value is the stored progress for that level and row, clamped to the goal by the
        // constructor.
        currentMission[i] = new MissionDetail((MissionType)preset[0], (MissionType_Secondary)((preset.Length >= 3) ? preset[2] : 0), GetPresetMissionCurrentValue(MissionLevel, i), preset[1], accumulated);
        // presetLevel and presetRow form the PlayerPrefs key that Save writes to.
        currentMission[i].presetLevel = MissionLevel;
        currentMission[i].presetRow = i;

        return currentMission[i];
    }
    public static int GetPresetMissionCurrentValue(int missionLevel, int missionRow)
    {
        string missionKey = "Mission" + missionLevel + "-" + missionRow;
        if (PlayerPrefs.HasKey(missionKey))
        {
            return PlayerPrefs.GetInt(missionKey);
        }
        else
        {
            PlayerPrefs.SetInt(missionKey, 0);
            return 0;
        }

    }

    public string GetPrefix()
    {
        return GetPrefix(missionType, missionTypeSecondary);
    }

    /// <summary>
    /// Several types share a verb; for example, Collect, Sakura and Keys all give "Collect".
    /// Upgrade picks its text from the secondary type, and any unlisted value gives "Error".
    /// </summary>
    public static string GetPrefix(MissionType missionType, MissionType_Secondary missionTypeSecondary)
    {
        switch (missionType)
        {
            case MissionType.Collect:
            case MissionType.Sakura:
            case MissionType.Keys:
                return "Collect";
            case MissionType.Bash:
                return "Bash";
            case MissionType.PowerUp:
                return "Pickup";
            case MissionType.Kill:
            case MissionType.Boss:
                return "Beat";
            case MissionType.Jump:
                return "Jump";
            case MissionType.Slide:
                return "Slide";
            case MissionType.UseMoney:
                return "Spend";
            case MissionType.Score:
                return "Score";
            case MissionType.Unlock:
                return "Unlock";
            case MissionType.Upgrade:
                switch (missionTypeSecondary)
                {
                    case MissionType_Secondary.BuffMagnet:
                        return "Upgrade Magnet to";
                    case MissionType_Secondary.BuffMultiplier:
                        return "Upgrade Multiplier to";
                    case MissionType_Secondary.BuffShuriken:
                        return "Upgrade Shuriken to";
                    case MissionType_Secondary.BuffSpeed:
                        return "Upgrade Speed to";
                }
                return "Error Upgrade";
            case MissionType.Revive:
                return "Use Revive";
            case MissionType.Multiplier:
                return "Reach";
            case MissionType.EvadeEnemies:
                return "Avoid";
            case MissionType.RunWithoutRubies:
                return "Run";
            case MissionType.Tutorial:
                return "Finish";
            case MissionType.Special:
                return "Error";
            case MissionType.Distance:
                return "Run";
            case MissionType.NotCoded:
                return "NotCoded";
            case MissionType.UseSkill:
                return "Use";
            case MissionType.SurviveTime:
                return "Survive";
            case MissionType.Shuriken:
                return "Shuriken";
            case MissionType.SwipeKill:
                return "Swipe Kill";
        }
        return "Error";
    }

    public string GetSuffix()
    {
        switch (missionType)
        {
            case MissionType.UseSkill:
                return "Active Skill";
            case MissionType.SwipeKill:
            case MissionType.Shuriken:
                return "Enemies";

            case MissionType.SurviveTime:
                return "Minutes";
            case MissionType.Score:
                return "Points";
            case MissionType.Kill:
                // Kill is the only type whose suffix depends on the secondary type. Any other
                // secondary value gives plain "Enemies".
                if (missionTypeSecondary == MissionType_Secondary.Berserker)
                {
                    return "Berserker";
                }
                else if (missionTypeSecondary == MissionType_Secondary.Jumper)
                {
                    return "Jumper";
                }
                else if (missionTypeSecondary == MissionType_Secondary.SuddenMook)
                {
                    return "Sudden Ninjas";
                }
                return "Enemies";
            case MissionType.Bash:
                return "Items";
            case MissionType.PowerUp:
                return "Boosts";
            case MissionType.Collect:
                return "Rubies";
            case MissionType.Boss:
                return "Boss";
            case MissionType.Jump:
                return "Platforms";
            case MissionType.Slide:
                return "Platforms";
            case MissionType.UseMoney:
                return "Rubies";
            case MissionType.NotCoded:
                return "NotCoded";
            case MissionType.Unlock:
                return "Unlock";
            case MissionType.Upgrade:
                return "Level";
            case MissionType.Distance:
                return "Meters";
            case MissionType.Multiplier:
                return "x Combo";
            case MissionType.Revive:
                return "times";
            case MissionType.Sakura:
                return "Sakura";
            case MissionType.Keys:
                return "Keys";
            case MissionType.EvadeEnemies:
                return "Enemies";
            case MissionType.RunWithoutRubies:
                return "without collecting";
            case MissionType.Tutorial:
                return "Tutorial";
            case MissionType.Special:
                return "Error Special";
                
        }
        return "Error";
    }

    public int GetPercentComplete()
    {
        // Returns 100 whatever currentValue and goalValue are.
        return 100;
    }
}
