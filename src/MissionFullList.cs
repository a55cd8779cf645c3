/*
 * Holds the ordered mission list in a single instance that survives scene loads. It unlocks
 * missions by comparing ScoreTable.GetKeys() against each mission's GetStarsNeeded(). OnEnable
 * tries this for every mission, while CheckAndUnlockNextMission tries only the mission after one
 * that earned stars. The static lookups walk the list in order and read Instance, so an Awake must
 * have run first.
 */
using UnityEngine;

public class MissionFullList : MonoBehaviour {

    public static MissionFullList Instance = null;

    public MissionMapSettings[] mission;

    void Awake()
    {
        // The first object becomes Instance, and any later copy destroys its own object.
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    void OnEnable()
    {
        // Reads Instance's list, so a duplicate that is being destroyed checks the first object's
        // missions.
        foreach (MissionMapSettings mission in Instance.mission)
        {
            if (ScoreTable.GetKeys() >= mission.GetStarsNeeded())
            {
                if (!MissionChecker.IsMissionUnlocked(mission.missionId))
                {
                    MissionChecker.UnlockMission(mission.missionId);
                }
            }
        }
    }

    public void CheckAndUnlockNextMission(int currentMission)
    {
        // Assumes ids run from 1 to Length; with 10 missions, current mission 10 gives 11 > 10, so
        // it returns.
        if (currentMission + 1 > mission.Length)
        {
            return;
        }

        // The current mission needs at least one stored star; 0, -1 or a missing key stops here.
        if (MissionChecker.GetMissionStars(currentMission) <= 0)
        {
            return;
        }

        foreach (MissionMapSettings nextMission in mission)
        {
            if (nextMission.missionId == currentMission + 1)
            {
                if (ScoreTable.GetKeys() >= nextMission.GetStarsNeeded())
                {
                    if (!MissionChecker.IsMissionUnlocked (nextMission.missionId))
                    {
                        MissionChecker.UnlockMission (nextMission.missionId);
                        // Stops after the first unlock, so at most one mission opens per call.
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the first mission with a matching id, or null when none matches.
    /// </summary>
    public static MissionMapSettings GetMission(int _missionId)
    {
        MissionMapSettings mission = null;
        bool found = false;
        foreach (MissionMapSettings _mission in Instance.mission)
        {
            if (_mission.missionId == _missionId)
            {
                mission = _mission;
                found = true;
            }

            if (found)
            {
                break;
            }
        }

        return mission;
    }

    /// <summary>
    /// Returns the last mission before the first locked one in list order, or null when the first
    /// entry is locked.
    /// </summary>
    public static MissionMapSettings GetUnplayedMissionStatic()
    {
        MissionMapSettings mission = null;
        bool found = false;
        foreach (MissionMapSettings _mission in Instance.mission)
        {
            if (_mission.missionId == 1)
            {
                if (!MissionChecker.IsMissionUnlocked(_mission.missionId))
                {
                    MissionChecker.UnlockMission(_mission.missionId);
                }
            }
            
            if (!MissionChecker.IsMissionUnlocked(_mission.missionId))
            {
                break;
            }
            mission = _mission;
        }

        return mission;
    } 

    /// <summary>
    /// Returns the first mission in list order that is neither played nor unlocked, or null when
    /// there is none.
    /// </summary>
    public static MissionMapSettings GetLockedMissionStatic()
    {
        MissionMapSettings mission = null;
        bool found = false;
        foreach (MissionMapSettings _mission in Instance.mission)
        {
            if (!MissionChecker.HasMissionBeenPlayed(_mission.missionId))
            {
                Debug.LogError("Checking Mission " + _mission.missionId);
                if (_mission.missionId == 1)
                {
                    if (!MissionChecker.IsMissionUnlocked(_mission.missionId))
                    {
                        MissionChecker.UnlockMission(_mission.missionId);
                    }
                }

                if (!MissionChecker.IsMissionUnlocked(_mission.missionId))
                {
                    if (!found)
                    {
                        Debug.Log("Mission " + _mission.missionId + " is locked should stop searching for this");
                        mission = _mission;
                        found = true;
                    }
                }

                if (found)
                {
                    break;
                }
            }
        }

        return mission;
    } 
}
