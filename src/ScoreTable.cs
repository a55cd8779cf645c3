/*
 * Keeps the player's progress. A lazily created shared ScoreTable holds lifetime counters, and
 * statics hold the high score, distance, level and XP. GetOverallScore creates that instance on
 * first use and loads every saved counter from PlayerPrefs. SaveData writes them back and checks
 * achievements. Spend and ForceAdd helpers change the shared counters and save at once, while the
 * instance Add methods only change fields in memory. Keys are the summed mission stars, cached
 * after the first count, plus keys added directly.
 */
using UnityEngine;

public class ScoreTable
{
    public static ScoreTable OverallScore = null;
    public static int HighScore = 1000;
    public static int HighDistance = 0;
    public static bool LeaderboardLoaded = false;
    public static bool loadedKeys = false;
    /// <summary>
    /// Star total from missions; valid only while loadedKeys is true.
    /// </summary>
    private static int keys = 0;

    public int revive;
    public int collectableCount;
    public int earnedCountOverall;
    public int bashed;
    public int powerups;
    public int useSpeedUp;
    public int sakuraCount;
    /// <summary>
    /// Keys granted on top of mission stars; added to keys in GetKeys and saved with the other
    /// counters.
    /// </summary>
    int keysAddCount;
    public int bossCount;
    public int multiplierRecord;

    /// <summary>
    /// XP needed to finish each level, indexed by currentLevel; its length, 20, is the last level.
    /// </summary>
    public static int[] levelXp = new int[] {100, 200, 600, 1000, 1400, 1800, 2400, 3000, 3600, 4500, 5100, 5900, 6800, 7800, 8900, 10000, 12000, 14000, 16000, 18000};
    public static float currentXP = 0.0f;
    public static int currentLevel = 0;

    public float currentScore = 0f;
    public int killCount = 0;
    public int killCountBerserker = 0;
    public int killCountJumper = 0;
    public int killCountSuddenMook = 0;
    public int killShurikenCount = 0;
    public int killSwipeSlash = 0;
    public int activeSkillUse = 0;
    public int jumpCount = 0;
    public int slideCount = 0;
    public float distanceCount = 0f;
    public int swipeTurnCount = 0;
    public int evadeEnemies = 0;
    public float runWithoutRubies = 0;
    public float time = 0;

    public const int SCORE_KILL = 90;
    public const int SCORE_ARMOR_DAMAGE = 80;
    public const int SCORE_COLLECTABLE = 30;

    public static float GetLevelScoreMultiplier()
    {
        // Example: level 3 gives 1.3.
        return 1f + currentLevel * 0.1f;
    }

    public static bool IsLastLevel()
    {
        return currentLevel >= ScoreTable.GetLastLevel();
    }

    public static void LevelUp()
    {
        // At level 20 (levelXp.Length), nothing changes and nothing is saved.
        if (IsLastLevel())
        {
            return;
        }

        if (currentLevel < 0)
        {
            currentLevel = 0;
        }

        if (levelXp.Length > currentLevel)
        {
            currentLevel++;
        }

        PlayerPrefs.SetInt("Level", currentLevel);
        // Resets XP to 0 for the new level and flushes PlayerPrefs, which also writes the Level
        // key set above.
        SaveExp(0);
    }

    public static void SaveExp(int exp)
    {
        currentXP = exp;
        PlayerPrefs.SetInt("Level XP", (int)currentXP);
        PlayerPrefs.Save();
    }

    public static int GetOverallXP()
    {
        int expCurve = 0;

        // Example: level 2 with 50 XP gives 100 + 200 + 50 = 350.
        for (int i = 0; i < currentLevel; i++)
        {
            expCurve += levelXp[i];
        }

        expCurve += (int) currentXP;

        return expCurve;
    }

    public static int GetLastLevel()
    {
        return levelXp.Length;
    }

    /// <summary>
    /// Requires 0 &lt;= currentLevel &lt; 20; at the last level there is no entry, and the index
    /// throws.
    /// </summary>
    public static int GetRequiredXP()
    {
        return levelXp[currentLevel];
    }

	public static int GetKeys()
	{
		// Once cached, keys only grow through keysAddCount; a change in mission stars shows up
		// only after loadedKeys is cleared.
		if(loadedKeys)
	    {
            return ScoreTable.keys + ScoreTable.GetOverallScore().keysAddCount;
        }

		int keyStorage = 0;
		bool loaded = true;
		// Checks missions 1 to 100. Locked ones are skipped, negative star values count as 0, and
		// the float is truncated, so 2.7 stars add 2.
		for(int i=1; i<=100; i++)
		{
			float missionStar;
			
	        if (loaded && (!MissionChecker.IsMissionUnlocked(i)))
			{
				continue;
			}

			missionStar =  MissionChecker.GetMissionStars(i);
			if(missionStar <= 0f)
			{
				missionStar = 0f;
			}

			keyStorage += (int) missionStar;

			continue;
		}
		keys = keyStorage;
		loadedKeys = true;
        return ScoreTable.keys + ScoreTable.GetOverallScore().keysAddCount;
    }

    public static bool CheckKeys(int cost)
    {
        return ScoreTable.GetKeys() >= cost;
    }

    public static bool SpendKeys(int cost)
    {
        return false;
    }

    public static bool UnlockWithSakura(int cost)
    {
        // With too few, returns false and changes nothing; otherwise deducts and saves. Example: 5
        // sakura and a cost of 3 leave 2.
        if (GetOverallScore().sakuraCount < cost)
        {
            return false;
        }

        GetOverallScore().sakuraCount -= cost;

        SaveData();

        return true;
    }

    public static bool SpendSakura(int cost)
    {
        return UnlockWithSakura(cost);
    }

    public static bool SpendCurrency(int cost)
    {
        // Only collectableCount is lowered, so earnedCountOverall stays a running total of
        // everything ever gained.
        if (GetOverallScore().collectableCount < cost)
            return false;

        GetOverallScore().collectableCount -= cost;

        SaveData();

        return true;
    }


    /// <summary>
    /// Persists the high score, distance and the listed counters only; fields such as bossCount,
    /// killShurikenCount and revive are not written here, and level and XP are saved by LevelUp and
    /// SaveExp.
    /// </summary>
    public static void SaveData()
    {
        PlayerPrefs.SetInt("HighScore", ScoreTable.HighScore);
        PlayerPrefs.SetInt("HighDistance", ScoreTable.HighDistance);

        PlayerPrefs.SetFloat("currentScore", GetOverallScore().currentScore);
        PlayerPrefs.SetInt("killCount", GetOverallScore().killCount);
        PlayerPrefs.SetInt("killCountBerserker", GetOverallScore().killCountBerserker);
        PlayerPrefs.SetInt("killCountSuddenMook", GetOverallScore().killCountSuddenMook);
        PlayerPrefs.SetInt("killCountJumper", GetOverallScore().killCountJumper);
        PlayerPrefs.SetInt("jumpCount", GetOverallScore().jumpCount);
        PlayerPrefs.SetInt("slideCount", GetOverallScore().slideCount);
        PlayerPrefs.SetFloat("distanceCount", GetOverallScore().distanceCount);
        PlayerPrefs.SetInt("collectableCountOverall", GetOverallScore().collectableCount);
        PlayerPrefs.SetInt("earnedCountOverall", GetOverallScore().earnedCountOverall);
        PlayerPrefs.SetInt("sakuraCountOverall", GetOverallScore().sakuraCount);
        PlayerPrefs.SetInt("keysAddCountOverall", GetOverallScore().keysAddCount);
        AchievementSystem.CheckAllAchievements();
        PlayerPrefs.Save();
    }

    public static void LoadData()
    {
        ScoreTable.LeaderboardLoaded = true;

        ScoreTable.HighScore = PlayerPrefs.GetInt("HighScore");
        // A stored 0, which is also what PlayerPrefs returns for a missing key, counts as unset
        // and becomes 1000.
        if (ScoreTable.HighScore == 0)
        {
            ScoreTable.HighScore = 1000;
        }

        ScoreTable.HighDistance = PlayerPrefs.GetInt("HighDistance");

        ScoreTable.currentXP = PlayerPrefs.GetInt("Level XP");
        ScoreTable.currentLevel = PlayerPrefs.GetInt("Level");

        GetOverallScore().currentScore = PlayerPrefs.GetFloat("currentScore");
        GetOverallScore().killCount = PlayerPrefs.GetInt("killCount");
        GetOverallScore().killCountBerserker = PlayerPrefs.GetInt("killCountBerserker");
        GetOverallScore().killCountSuddenMook = PlayerPrefs.GetInt("killCountSuddenMook");
        GetOverallScore().killCountJumper = PlayerPrefs.GetInt("killCountJumper");
        GetOverallScore().jumpCount = PlayerPrefs.GetInt("jumpCount");
        GetOverallScore().slideCount = PlayerPrefs.GetInt("slideCount");
        GetOverallScore().distanceCount = PlayerPrefs.GetFloat("distanceCount");
        GetOverallScore().collectableCount = PlayerPrefs.GetInt("collectableCountOverall");
        GetOverallScore().earnedCountOverall = PlayerPrefs.GetInt("earnedCountOverall");
        GetOverallScore().sakuraCount = PlayerPrefs.GetInt("sakuraCountOverall");
        GetOverallScore().keysAddCount = PlayerPrefs.GetInt("keysAddCountOverall");

    }


    public static void Init()
    {
        ScoreTable.LoadData();
    }

    public static void ForceAddKeys(int addValue)
    {
        GetOverallScore().keysAddCount += addValue;
        // Clearing loadedKeys makes the next GetKeys recount mission stars instead of reading the
        // cache.
        ScoreTable.loadedKeys = false;
        SaveData();
    }

    public static void ForceAddSakura(int addValue)
    {
        GetOverallScore().sakuraCount += addValue;
        SaveData();
    }

    public static void ForceAddCollectable(int addValue)
    {
        GetOverallScore().collectableCount += addValue;
        GetOverallScore().earnedCountOverall += addValue;
        SaveData();
    }


    public static ScoreTable GetOverallScore()
    {
        if (OverallScore == null)
        {
            // Assigned before Init, because LoadData calls GetOverallScore itself and would
            // otherwise recurse.
            OverallScore = new ScoreTable();
            ScoreTable.Init();
        }
        return OverallScore;
    }

    public void AddScore(float i)
    {
        currentScore += i;
    }

    public void AddCollectable()
    {
        collectableCount += 1;
        earnedCountOverall += 1;
    }

    public void AddSakura()
    {
        sakuraCount += 1;
    }

    public void AddKeys()
    {
        keysAddCount += 1;
    }


    /// <summary>
    /// Adds one point and bumps the counter for Berserker, Jumper or SuddenMook; other values only
    /// raise killCount. It then credits a shuriken kill, or otherwise a swipe-slash kill when the
    /// hero's swipeSlash is set.
    /// </summary>
    public void AddKill(int id, bool shuriken, PlayerDeath playerDeath)
    {
        currentScore += 1;
        if (playerDeath == PlayerDeath.Berserker)
        {
            killCountBerserker += 1;
        }

        if (playerDeath == PlayerDeath.Jumper)
        {
            killCountJumper += 1;
        }

        if (playerDeath == PlayerDeath.SuddenMook)
        {
            killCountSuddenMook += 1;
        }

        killCount += 1;
        if (shuriken)
        {
            killShurikenCount += 1;
        }
        else if (RunnerHero.current.swipeSlash)
        {
            killSwipeSlash++;
        }
    }

    public void AddActiveSkillUse()
    {
        activeSkillUse += 1;
    }

    public void AddSwipeTurn()
    {
        swipeTurnCount += 1;
    }

    public void AddBossKill()
    {
        bossCount += 1;
    }

    public void AddPlatforming(bool jump)
    {
        if (jump)
        {
            jumpCount += 1;
        }
        else
        {
            slideCount += 1;
        }
    }

    public string GetScore(bool formatted)
    {
        // Formatted, uses the current culture's group separators; 12345 becomes 12,345 in English
        // cultures.
        return formatted ? ((int)currentScore).ToString("n0") : GetScore();
    }

    public string GetScore()
    {
        // The cast truncates toward zero, so 99.9 shows as 99.
        return ((int)currentScore).ToString();
    }
}
