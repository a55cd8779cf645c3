/*
 * Static unlock checks keyed by an Item's object name in PlayerPrefs.
 */
using UnityEngine;


public class UnlockSystem
{
    /// <summary>
    /// The first query stores "LOCKED" under the name. Only the exact string "UNLOCKED" counts as
    /// unlocked; any other value reads as locked.
    /// </summary>
    public static bool CheckIfUnlocked(Item itemReference)
    {
        if (!PlayerPrefs.HasKey(itemReference.name))
        {
            PlayerPrefs.SetString(itemReference.name, "LOCKED");
        }
        switch (PlayerPrefs.GetString(itemReference.name))
        {
            case "LOCKED":
                return false;
            case "UNLOCKED":
                return true;
            default:
                return false;
        }
    }
    public static bool CanBuy(Item itemReference)
    {
        return false;
    }
    public static bool Pay(Item itemReference)
    {
        return false;
    }
    public static void Unlock(Item itemReference)
    {

    }


}
