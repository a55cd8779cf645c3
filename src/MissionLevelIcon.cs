/*
 * Represents one mission button on the map. Initialize sets the icon and toggles the locked or
 * unlocked object groups and texts from MissionChecker, then UpdateStars marks the star sprites.
 * FixedUpdate watches ScoreTable.GetKeys and, when the count changes, reloads stars and tries
 * Unlock. Unlock checks IsUnlockable before ForceUnlock records the unlock and reruns Initialize.
 * Open plays a sound and either loads the mission directly or opens the mission window.
 */
using UnityEngine;

public class MissionLevelIcon : MonoBehaviour {

    public MissionMapSettings missionSettings;

    public MissionIcon missionIcon;

    public TextMesh buttonTextMesh;
    public TextMesh starRequirementTextMesh;
    public SpriteRenderer[] renderStars;
    public Sprite acquiredStar;

    public GameObject[] disableWhenLocked;
    public GameObject[] enableWhenLocked;

    public GameObject unplayedEffect;

    public bool unlocked;
    public bool instantPlay;

    public static bool UIactive = false;

    public float stars;
    public int neededStars;
   
    /// <summary>
    /// -1 means no key count has been seen yet, so the first FixedUpdate always refreshes.
    /// </summary>
    public int lastStars = -1;
    public void Initialize()
    {
        missionIcon.ChangeIcon(missionSettings.GetMissionType(), missionSettings.GetMissionTypeSecondary());

        if (!MissionChecker.IsMissionUnlocked(missionSettings.missionId))
        {
            unlocked = false;

            foreach(GameObject g in disableWhenLocked)
            {
                // The bool conversion uses Unity's object check, which skips null or destroyed
                // entries.
                if ((bool)g)
                    g.SetActive(false);
            }

            foreach(GameObject g in enableWhenLocked)
            {
                if ((bool)g)
                    g.SetActive(true);
            }

            if(buttonTextMesh != null)
                buttonTextMesh.text = "Locked";

            if(starRequirementTextMesh != null)
                starRequirementTextMesh.text = missionSettings.GetStarsNeeded().ToString();

            return;
        }

        unlocked = true;

        foreach (GameObject g in enableWhenLocked)
        {
            if ((bool)g)
                g.SetActive(false);
        }

        foreach (GameObject g in disableWhenLocked)
        {
            if ((bool)g)
                g.SetActive(true);
        }

        stars = MissionChecker.GetMissionStars(missionSettings.missionId);

        if ((bool)buttonTextMesh)
            buttonTextMesh.text = "Mission " + missionSettings.missionId;

        UpdateStars();
    }

    void UpdateStars()
    {
        neededStars = missionSettings.GetStarsNeeded();
        
        if(unlocked && stars <= 0)
        {
            if (unplayedEffect != null)
            {
                unplayedEffect.SetActive(true);
            }
        }

        // Uses up stars one per slot: with stars = 2 and three slots, the first two slots get
        // acquiredStar and the third keeps its sprite. The field ends reduced by the slot count,
        // so afterwards it no longer holds the mission's star total.
        for (int x = 0; x < renderStars.Length; x++)
        {
            if (stars >= 1)
            {
                if (acquiredStar != null)
                    renderStars[x].sprite = acquiredStar;
            }

            stars -= 1;
        }
    }

    public void UnlockStars()
    {
        MissionChecker.SetStar(missionSettings.missionId, 3);
        stars = MissionChecker.GetMissionStars(missionSettings.missionId);

        AnalyticsSystem.Instance.BoughtSkipMissions(missionSettings.missionId);

        ScoreTable.loadedKeys = false;
        UpdateStars();
    }

    void FixedUpdate()
    {
        // Refreshes on the first physics step and whenever the key count changes, and at that
        // point also retries unlocking a locked mission.
        if (lastStars == -1 || lastStars != ScoreTable.GetKeys())
        {
            stars = MissionChecker.GetMissionStars(missionSettings.missionId);
            ScoreTable.loadedKeys = false;
            UpdateStars();

            if (!unlocked)
                Unlock();
            
            lastStars = ScoreTable.GetKeys();
        }
    }

    public static bool IsUnlockable(MissionMapSettings missionSettings)
    {
        // Mission 1 is always unlockable. Any other mission needs the previous one unlocked with
        // at least one star, and then must pass ScoreTable.CheckKeys for this mission's star
        // requirement.
        if (missionSettings.missionId == 1) { return true; }

        if (!MissionChecker.IsMissionUnlocked(missionSettings.missionId - 1))
            return false;

        if (MissionChecker.GetMissionStars(missionSettings.missionId - 1) <= 0) { return false; }

        return ScoreTable.CheckKeys(missionSettings.GetStarsNeeded());
    }

    public void ForceUnlock()
    {
        // Returns early when already unlocked, so repeated calls do not reset state or rerun
        // Initialize.
        if (unlocked) { return; }

        ScoreTable.loadedKeys = false;

        unlocked = true;
        MissionChecker.UnlockMission(missionSettings.missionId);

        Initialize();
        UpdateStars();
    }

    public void Unlock()
    {
        if (!IsUnlockable(missionSettings)) { return; }

        ForceUnlock();
    }

    public void Open()
    {
        if (!unlocked)
        {
            UISoundLibrary.PlayWrong();
            return;
        }

        UISoundLibrary.PlayOpen();

        // With instantPlay set, the mission window is skipped and the mission loads straight away.
        if (instantPlay)
        {
            MissionPlay.LoadMission(missionSettings);
            return;
        }

        MissionWindow.current.SetMissionLevelSettings(missionSettings.missionId);
        GetComponent<GameMenusNavigation>().OpenMenu();
    }
}
