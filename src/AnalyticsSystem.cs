/*
 * Keeps game statistics and per-death statistics as float records that persist in PlayerPrefs, and
 * sends Unity Analytics events tagged with a launch counter. Awake publishes the component through
 * Instance, loads the records, bumps the stored session count, creates currentPlaySession and
 * sends the launch event. OnApplicationQuit reports the session, writes the records back and
 * saves. Gameplay code changes the records through the Add, Set and Get methods, which find a
 * record by its enum type. The event methods read currentPlaySession.SessionNumber, so they rely
 * on Awake having run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class AnalyticsSystem : MonoBehaviour
{
    /// <summary>
    /// Static, so other code can reach the current session without a reference; it is created in
    /// Awake and read by each event method below.
    /// </summary>
    static public PlaySessionAnalytics currentPlaySession;
    static public GamePlayAnalytics currentGamePlay;

    virtual public void Initialize()
    {
        Instance = this;
    }

    public static AnalyticsSystem Instance { get; private set; }

    /// <summary>
    /// Records are matched by type in a linear scan; if two entries share a type, the Add, Set and
    /// Get methods only ever touch the first one.
    /// </summary>
    public  GamePlayStatistics[] GamePlayStats;
    public  PlayerDeathStatistics[] PlayerDeathStats;

    void Awake()
    {
        Initialize();
        InitializeAchievementTypeAccumulated(true);
        // On the first launch the key is missing and is seeded with 0, so the increment below
        // stores session 1; the next launch reads 1 and stores 2.
        if (!PlayerPrefs.HasKey ("Session")) 
        {
            PlayerPrefs.SetInt ("Session", 0);
        }
        PlayerPrefs.SetInt ("Session", PlayerPrefs.GetInt ("Session") + 1);
        // The session object has to exist before GameLaunched, which reads its SessionNumber.
        currentPlaySession = new PlaySessionAnalytics ();
        currentPlaySession.SessionNumber = PlayerPrefs.GetInt ("Session");
        GameLaunched ();
    }

    void OnApplicationQuit()
    {
        if (currentPlaySession != null) {
            currentPlaySession.ReportSession ();
        }
        // Records are written back before the explicit Save, so the flush to disk includes them.
        InitializeAchievementTypeAccumulated (false);
        PlayerPrefs.Save ();
    }

    /// <summary>
    /// Moves records between the arrays and PlayerPrefs under a key made of "Achievement Type " and
    /// the enum name, so a type named X uses "Achievement Type X"; load true reads the keys, false
    /// writes them.
    /// </summary>
    public void InitializeAchievementTypeAccumulated (bool load)
    {
        if (load)
        {
            foreach(GamePlayStatistics GamePlayStat in GamePlayStats) 
            {
                // Stat.None entries are skipped in both directions, so they never get a key and
                // keep whatever record they already hold.
                if (GamePlayStat.type != Stat.None) {
                    // A missing key or a stat flagged resetEverySession is zeroed before the read,
                    // so such a record starts each launch at 0 while the others resume from the
                    // last saved value.
                    if (!PlayerPrefs.HasKey ("Achievement Type " + GamePlayStat.type.ToString ()) || GamePlayStat.resetEverySession) 
                    {
                        PlayerPrefs.SetFloat ("Achievement Type " + GamePlayStat.type.ToString (), 0);
                    }
                    GamePlayStat.record = PlayerPrefs.GetFloat ("Achievement Type " + GamePlayStat.type.ToString ());
                }
            }
            
            // Death statistics have no None check, so every entry gets its own key.
            foreach(PlayerDeathStatistics PlayerDeathStat in PlayerDeathStats) 
            {
                if (!PlayerPrefs.HasKey ("Achievement Type " + PlayerDeathStat.type.ToString ()) || PlayerDeathStat.resetEverySession) 
                {
                    PlayerPrefs.SetFloat ("Achievement Type " + PlayerDeathStat.type.ToString (), 0);
                }
                PlayerDeathStat.record = PlayerPrefs.GetFloat ("Achievement Type " + PlayerDeathStat.type.ToString ());
            }
        }
        else
        {
            foreach(GamePlayStatistics GamePlayStat in GamePlayStats) 
            {
                if (GamePlayStat.type != Stat.None) {
                    if (!PlayerPrefs.HasKey ("Achievement Type " + GamePlayStat.type.ToString ())) 
                    {
                        PlayerPrefs.SetFloat ("Achievement Type " + GamePlayStat.type.ToString (), 0);
                    }
                    // The in-memory record overwrites the stored value, including the totals of
                    // stats that were reset on load.
                    PlayerPrefs.SetFloat ("Achievement Type " + GamePlayStat.type.ToString (), GamePlayStat.record);
                }
            }
            
            foreach(PlayerDeathStatistics PlayerDeathStat in PlayerDeathStats) 
            {
                if (!PlayerPrefs.HasKey ("Achievement Type " + PlayerDeathStat.type.ToString ())) 
                {
                    PlayerPrefs.SetFloat ("Achievement Type " + PlayerDeathStat.type.ToString (), 0);
                }
                PlayerPrefs.SetFloat ("Achievement Type " + PlayerDeathStat.type.ToString (), PlayerDeathStat.record);
            }
        }
    }

    public void GameLaunched()
    {
        string eventName = "gameLaunched";

        // Each custom event in this class starts with the session number taken from
        // currentPlaySession.
        Dictionary<string, object> parameters = new Dictionary<string, object> ();
        parameters.Add ("sessionNumber", currentPlaySession.SessionNumber);

        Analytics.CustomEvent (eventName, parameters);
    }

    public void BoughtInAppPurchase (string productId, decimal price, string currency, string receipt, string signature)
    {
        // Purchases go through Analytics.Transaction instead of a custom event, so no session
        // number is attached.
        Analytics.Transaction (productId, price, currency, receipt, signature);
    }

    public void BoughtSkipMissions (int missionNumber)
    {
        string eventName = "skippedMission";

        Dictionary<string, object> parameters = new Dictionary<string, object> ();
        parameters.Add ("sessionNumber", currentPlaySession.SessionNumber);
        parameters.Add ("missionNumber", missionNumber);

        Analytics.CustomEvent (eventName, parameters);
    }

    public void BoughtItem (string type, string item)
    {
        string eventName = "boughtItem";

        Dictionary<string, object> parameters = new Dictionary<string, object> ();
        parameters.Add ("sessionNumber", currentPlaySession.SessionNumber);
        parameters.Add ("itemType", type);
        parameters.Add ("itemName", item);

        Analytics.CustomEvent (eventName, parameters);
    }

    public void BoughtUpgrade (string upgrade, int levelAfterBuying)
    {
        string eventName = "boughtUpgrade";

        Dictionary<string, object> parameters = new Dictionary<string, object> ();
        parameters.Add ("sessionNumber", currentPlaySession.SessionNumber);
        parameters.Add ("upgradeName", upgrade);
        parameters.Add ("upgradeLevel", levelAfterBuying);

        Analytics.CustomEvent (eventName, parameters);
    }

    public void AdsOpportunity (string rewardType, string status)
    {
        string eventName = "adsOpportunity";

        Dictionary<string, object> parameters = new Dictionary<string, object> ();
        parameters.Add ("sessionNumber", currentPlaySession.SessionNumber);
        parameters.Add ("rewardType", rewardType);
        parameters.Add ("status", status);

        Analytics.CustomEvent (eventName, parameters);
    }

    public void RewardedAdsOpportunity (string rewardType, string status)
    {
        string eventName = "rewardedAdsOpportunity";

        Dictionary<string, object> parameters = new Dictionary<string, object> ();
        parameters.Add ("sessionNumber", currentPlaySession.SessionNumber);
        parameters.Add ("rewardType", rewardType);
        parameters.Add ("status", status);

        Analytics.CustomEvent (eventName, parameters);
    }

    /// <summary>
    /// Adds to the first matching record; a type with no entry is ignored without error, and a
    /// negative data lowers the total.
    /// </summary>
    public void AddPlayerDeathData (PlayerDeath type, float data)
    {
        foreach (PlayerDeathStatistics PlayerDeathStat in PlayerDeathStats) 
        {
            if (type == PlayerDeathStat.type) 
            {
                PlayerDeathStat.record += data;
                break;
            }
        }
    }

    public void SetPlayerDeathData(PlayerDeath type, float data)
    {
        foreach (PlayerDeathStatistics PlayerDeathStat in PlayerDeathStats) 
        {
            if (type == PlayerDeathStat.type) 
            {
                PlayerDeathStat.record = data;
                break;
            }
        }
    }

    /// <summary>
    /// Returns 0 both for a type with no entry and for a record that really is 0, so callers cannot
    /// tell the two apart.
    /// </summary>
    public float GetPlayerDeathData(PlayerDeath type)
    {
        foreach (PlayerDeathStatistics PlayerDeathStat in PlayerDeathStats) 
        {
            if (type == PlayerDeathStat.type) 
            {
                return PlayerDeathStat.record;
            }
        }
        return 0;
    }

    /// <summary>
    /// Same lookup as the death-data methods, over GamePlayStats: the first entry with the given
    /// type wins and unknown types change nothing. An entry of type Stat.None can still be changed
    /// here, although it is never persisted.
    /// </summary>
    public void AddStatisticsData (Stat type, float data)
    {
        foreach (GamePlayStatistics GamePlayStat in GamePlayStats) 
        {
            if (type == GamePlayStat.type) 
            {
                GamePlayStat.record += data;
                break;
            }
        }
    }

    public void SetStatisticsData (Stat type, float data)
    {
        foreach (GamePlayStatistics GamePlayStat in GamePlayStats) 
        {
            if (type == GamePlayStat.type) 
            {
                GamePlayStat.record = data;
                break;
            }
        }
    }

    /// <summary>
    /// Unknown types read as 0.
    /// </summary>
    public float GetStatisticsData(Stat type)
    {
        foreach (GamePlayStatistics GamePlayStat in GamePlayStats) 
        {
            if (type == GamePlayStat.type) 
            {
                return GamePlayStat.record;
            }
        }
        return 0;
    }
}
