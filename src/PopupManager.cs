/*
 * Holds the game's named popups behind a static Instance and treats them as one group. Awake
 * registers the instance, appends each named popup to allPopups and wires each entry's button
 * sound through Init. AnyPopupIsOpen and CloseAllPopupSilent then walk that list, so a popup only
 * counts if it is in it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupManager : MonoBehaviour
{
    public List<Popup> allPopups;

    public Popup ExitGame;
    public Popup MissionIsLocked;
    public Popup MissionUnlocked;

    public Popup UnlockMission;
    public Popup NoSakura;
    public Popup NoRubies;
    public Popup Bought;
    public Popup StoreNotice;

    public Popup NewHighscore;

    public Popup RewardedVideoNotAvailable;
    public Popup RewardedVideoSuccess;

    public Popup MissionUnlockedFirstTime;
    public Popup LeveledUpFirstTime;
    public Popup LeveledUpCharacters;
    public Popup LeveledUpWeapons;
    public Popup LeveledUp;

    public static PopupManager Instance { get; private set; }

    public void Initialize()
    {
        Instance = this;
    }

    void Awake()
    {
        Initialize();
        // The named popups are appended after any entries the inspector already put in allPopups.
        allPopups.Add(ExitGame);
        allPopups.Add(MissionIsLocked);
        allPopups.Add(MissionUnlocked);
        allPopups.Add(UnlockMission);
        allPopups.Add(NoSakura);
        allPopups.Add(NoRubies);
        allPopups.Add(Bought);
        allPopups.Add(StoreNotice);
        allPopups.Add(NewHighscore);
        allPopups.Add(RewardedVideoNotAvailable);
        allPopups.Add(RewardedVideoSuccess);
        allPopups.Add(MissionUnlockedFirstTime);
        allPopups.Add(LeveledUpFirstTime);
        allPopups.Add(LeveledUpCharacters);
        allPopups.Add(LeveledUpWeapons);
        allPopups.Add(LeveledUp);
        for (int i = 0; i < allPopups.Count; i++)
        {
            allPopups[i].Init();
        }
    }

    /// <summary>
    /// Returns at the first open popup, and returns false when the list is empty.
    /// </summary>
    public bool AnyPopupIsOpen()
    {
        foreach (Popup popup in allPopups)
        {
            if (popup.IsOpen())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// This closes every open popup, without the close sound.
    /// </summary>
    public void CloseAllPopupSilent()
    {
        foreach (Popup popup in allPopups)
        {
            if (popup.IsOpen())
            {
                popup.CloseSilent();
            }
        }
    }
}
