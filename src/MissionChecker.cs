/*
 * Keeps each mission's star count in PlayerPrefs under a key built from its id, with -1 meaning
 * unlocked but not yet scored. A mission is unlocked when its key exists and the previous mission
 * has more than zero stars. Ids of 1 or below are always unlocked. UnlockMission writes the -1
 * marker only when the previous mission meets that condition.
 */
using UnityEngine;

public class MissionChecker : MonoBehaviour {

    public static bool HasMissionBeenPlayed(int missionId)
    {
        if (IsMissionUnlocked(missionId))
        {
            // A missing key (mission 1 before anything is stored) is unplayed, as -1 is.
            if (PlayerPrefs.GetFloat("Star Mission " + missionId, -1) == -1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsMissionUnlocked(int missionId)
    {
        if (missionId <= 1)
        {
            return true;
        }

        if ( PlayerPrefs.HasKey("Star Mission " + missionId))
        {
            if (!IsMissionUnlockable(missionId))
            {
                return false;
            }

            return true;
        }
        else
        {
            return false;
        }
    }

    public static int GetMissionStars(int missionId)
    {
        // A missing key reads as 0 and the marker reads as -1, so both count as "no stars" in the
        // <= 0 tests.
        return (int)PlayerPrefs.GetFloat("Star Mission " + missionId);
    }

    public static void SetStar(int missionId,int stars)
    {
        PlayerPrefs.SetFloat("Star Mission " + missionId, stars);
        // Writes the change to storage right away instead of waiting for the application to quit.
        PlayerPrefs.Save();
    }

    public static void UnlockMission(int missionId)
    {
        if (!IsMissionUnlockable(missionId))
        {
            return;
        }

        Debug.LogError("Unlocking Mission " + missionId);
        SetStar(missionId, -1);
    }

    public static bool IsMissionUnlockable(int missionId)
    {
        if (missionId <= 1)
        {
            return true;
        }

        // Example: mission 3 is unlockable only if mission 2 has stored 1 or more stars; a 0, a
        // missing key or -1 blocks it.
        if (GetMissionStars(missionId - 1) <= 0)
        {
            return false;
        }

        return true;
    }

}
