using UnityEngine;

public class MissionChecker : MonoBehaviour {

    public static bool HasMissionBeenPlayed(int x)
    {
        if (IsMissionUnlocked(x))
        {
            // A missing key (mission 1 before anything is stored) is unplayed, as -1 is.
            if (PlayerPrefs.GetFloat("Star Mission " + x, -1) == -1)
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

    public static bool IsMissionUnlocked(int x)
    {
        if (x <= 1)
        {
            return true;
        }

        if ( PlayerPrefs.HasKey("Star Mission " + x))
        {
            if (!IsMissionUnlockable(x))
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

    public static int GetMissionStars(int x)
    {
        // Stored as a float; a missing key reads as 0, so a locked mission and a zero-star one
        // both return 0.
        return (int)PlayerPrefs.GetFloat("Star Mission " + x);
    }

    public static void SetStar(int x,int setStar)
    {
        PlayerPrefs.SetFloat("Star Mission " + x, setStar);
        PlayerPrefs.Save();
    }

    public static void UnlockMission(int x)
    {
        if (!IsMissionUnlockable(x))
        {
            return;
        }

        Debug.LogError("Unlocking Mission " + x);
        // -1 marks a mission as unlocked but not yet played; the key existing is what
        // IsMissionUnlocked checks.
        SetStar(x, -1);
    }

    public static bool IsMissionUnlockable(int x)
    {
        if (x <= 1)
        {
            return true;
        }

        // The previous mission needs at least one star; -1 (unplayed) and a missing key both fail.
        if (GetMissionStars(x - 1) <= 0)
        {
            return false;
        }

        return true;
    }

}
