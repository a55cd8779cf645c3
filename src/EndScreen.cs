/*
 * Shows the results of a run. OnEnable copies the HUD's score table into endScore, pauses audio
 * and starts ChangeText. After short real-time waits, ChangeText animates the counters, saves new
 * highs, adds the run to the overall totals and calls UpdateMission for slots 0, 1 and 2 in turn.
 * Each TransitionMission takes its stat from GetAddNumber, animates the slot toward the goal and
 * saves it. When all three missions are complete, it shows the reward alert and renews the
 * missions. Every counter and bar animation waits while alertGui is active.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EndScreen : MonoBehaviour {
    public Text scoreText;
    public Text distanceCurrent;
    public Text leaderScore;
    public Text leaderDistance;
    public ProgressGui levelGui;
    public ProgressGui[] missionGui;
    public AlertGui alertGui;
    public AudioClip audioReward;
    public Transform MissionsOn;
    public Transform MissionsOff;

    public Text sakuraText;
    public Text keysText;
    public Text rubiesText;

    public GameObject gameCenterButtonApple;
    public GameObject gameCenterButtonGoogle;

    /// <summary>
    /// This run's stats. GetAddNumber zeroes each stat it hands to a mission, and AlertCollectable
    /// replaces the whole table.
    /// </summary>
    private ScoreTable endScore;
    private bool skipScoreTransition;
    
    /// <summary>
    /// Shows MissionsOn and hides MissionsOff, or the reverse.
    /// </summary>
    void MissionSetActive(bool active)
    {
        MissionsOn.gameObject.SetActive(active);
        MissionsOff.gameObject.SetActive(!active);
    }
    void OnEnable()
    {
        gameCenterButtonGoogle.gameObject.SetActive(true);

        // The mission slots are hidden once MissionMax reports the last preset.
        MissionSetActive(!MissionDetail.MissionMax());
        AudioListener.pause = true;
        // The copy is made field by field into a new table, so zeroing endScore later leaves the
        // HUD's table unchanged.
        endScore = new ScoreTable();
        endScore.collectableCount = RunnerHero.current.hudSystem.currentScore.collectableCount;
        endScore.sakuraCount = RunnerHero.current.hudSystem.currentScore.sakuraCount;
        endScore.currentScore = RunnerHero.current.hudSystem.currentScore.currentScore;
        endScore.killCount = RunnerHero.current.hudSystem.currentScore.killCount;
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

        // Shows the stored highs. ChangeText compares this run against them and refreshes the
        // texts if either is beaten.
        UpdateHighscore();
        Time.timeScale = 1f;

        // Stops transitions left over from an earlier showing before new ones start; this showing
        // may renew the missions again and adds its run to them.
        StopAllCoroutines();
        missionRenewed = false;
        justCompleted = false;

        // The texts start at the saved overall totals. ChangeText counts them up by this run's
        // amounts.
        rubiesText.text = ScoreTable.GetOverallScore().collectableCount.ToString();
        sakuraText.text = ScoreTable.GetOverallScore().sakuraCount.ToString();
        keysText.text = ScoreTable.GetKeys().ToString();
        StartCoroutine(ChangeText());
    }
    /// <summary>
    /// Loads the saved scores and fills the three mission slots once. If all missions are already
    /// complete, this can trigger the reward alert and a renewal.
    /// </summary>
    void Awake()
    {
        ScoreTable.LoadData();
        InitScreen();
    }

    /// <summary>
    /// Replaces the header only for Tutorial and Upgrade missions. An Upgrade whose secondary type
    /// is not listed ends up as "Upgrade ".
    /// </summary>
    void SetSpecialText(Text text, MissionDetail mission)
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
    /// <summary>
    /// Fills slot i from the stored mission. For example, current 30 and goal 120 give a bar of
    /// 0.25 and the text "25%". At 100 or more the percent sign is dropped.
    /// </summary>
    void InitScreen(int i)
    {
        MissionDetail data = MissionDetail.GetMission(i);

        missionGui[i].headerText.text = MissionScreen.GetHeaderText(data);
        float percent = (float)data.currentValue / (float)data.goalValue;
        missionGui[i].UpdateBar(percent);
        percent *= 100f;
        missionGui[i].secondaryText.text = ((int)percent).ToString();
        if ((int)percent < 100) missionGui[i].secondaryText.text += "%";

        SetSpecialText(missionGui[i].headerText, data);

        bool isComplete = AllMissionsComplete();
        // missionRenewed limits RenewMissions to one call here; OnEnable clears it for the showing.
        if (isComplete)
        {
            AlertCollectable();
            RenewMissions();
        }
    }
    
    void InitScreen()
    {
        // Slot indices 0 to 2 are used both for missionGui and for MissionDetail, so missionGui
        // needs at least three entries.
        for (int i = 0; i < 3; ++i) InitScreen(i);
    }

      void UpdateHighscore()
    {
        // "n0" uses the current culture's group separators, for example 12,345.
        leaderScore.text = ScoreTable.HighScore.ToString("n0");
        leaderDistance.text = ScoreTable.HighDistance.ToString();
    }

     public IEnumerator ChangeText()
    {
        // Waits 0.3 s of real time before any counter starts.
        float endTime = Time.realtimeSinceStartup + 0.3f;
        while (Time.realtimeSinceStartup < endTime)
        {
            yield return new WaitForEndOfFrame();
        }
        // Each counter runs from the saved total to that total plus this run's amount. The total
        // is only raised further down, so both ends are read before the change.
        StartCoroutine(TransitionText(rubiesText,
            ScoreTable.GetOverallScore().collectableCount,
            ScoreTable.GetOverallScore().collectableCount + endScore.collectableCount, "", "", 3f,false,false));
        StartCoroutine(TransitionText(sakuraText,
           ScoreTable.GetOverallScore().sakuraCount,
           ScoreTable.GetOverallScore().sakuraCount + endScore.sakuraCount, "", "", 400f, false, false));
        // Score and distance count up from zero and use group separators.
        if (distanceCurrent != null) StartCoroutine(TransitionText(distanceCurrent,
            0, (int)endScore.distanceCount, "", "", 30f, false, true));
         


        // Both comparisons run before the highs are overwritten, so they test against the previous
        // records.
        bool newHighscore = ScoreTable.HighScore < endScore.currentScore;
        bool newHighdistance = ScoreTable.HighDistance < endScore.distanceCount;

        StartCoroutine(TransitionText(scoreText,
            0, (int)endScore.currentScore, "", newHighscore ? "" : "", 400f, false, true));

        if (newHighscore)
        {
            ScoreTable.HighScore = (int)endScore.currentScore;
        }

        if (newHighdistance)
        {
            ScoreTable.HighDistance = (int)endScore.distanceCount;
        }

        if (newHighscore || newHighdistance) UpdateHighscore();
        
        // Adds every run stat to the overall table and saves. This happens after the counters
        // above have captured their start values.
        ScoreTable.GetOverallScore().earnedCountOverall += endScore.collectableCount;
        ScoreTable.GetOverallScore().collectableCount += endScore.collectableCount;
        ScoreTable.GetOverallScore().sakuraCount += endScore.sakuraCount;
        ScoreTable.GetOverallScore().currentScore += endScore.currentScore;
        ScoreTable.GetOverallScore().distanceCount += endScore.distanceCount;
        ScoreTable.GetOverallScore().killCount += endScore.killCount;
        ScoreTable.GetOverallScore().bossCount += endScore.bossCount;
        ScoreTable.GetOverallScore().jumpCount += endScore.jumpCount;
        ScoreTable.GetOverallScore().slideCount += endScore.slideCount;
        ScoreTable.GetOverallScore().runWithoutRubies += endScore.runWithoutRubies;
        ScoreTable.GetOverallScore().evadeEnemies += endScore.evadeEnemies;
        ScoreTable.GetOverallScore().multiplierRecord += endScore.multiplierRecord;
        ScoreTable.GetOverallScore().bashed += endScore.bashed;
        ScoreTable.GetOverallScore().powerups += endScore.powerups;
        ScoreTable.GetOverallScore().revive += endScore.revive;
        ScoreTable.SaveData();

        // Two waits of 0.1 s, then the slots start 0.1 s apart. Each slot runs as its own
        // coroutine, so the slots overlap.
        endTime = Time.realtimeSinceStartup + 0.1f;
        while (Time.realtimeSinceStartup < endTime)
        {
            yield return new WaitForEndOfFrame();
        }
        endTime = Time.realtimeSinceStartup + 0.1f;
        while (Time.realtimeSinceStartup < endTime)
        {
            yield return new WaitForEndOfFrame();
        }

        // The order matters: GetAddNumber zeroes the stat it reads, so if two slots share a type,
        // only the earlier slot gets this run's amount.
        UpdateMission(0);
        endTime = Time.realtimeSinceStartup + 0.1f;
        while (Time.realtimeSinceStartup < endTime)
        {
            yield return new WaitForEndOfFrame();
        }

        UpdateMission(1);
        endTime = Time.realtimeSinceStartup + 0.1f;
        while (Time.realtimeSinceStartup < endTime)
        {
            yield return new WaitForEndOfFrame();
        }

        UpdateMission(2);


        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Once the last preset is reached, no mission animation starts.
    /// </summary>
    public void UpdateMission(int i)
    {
        if (MissionDetail.MissionMax()) return;
        StartCoroutine(TransitionMission(i));
    }

    /// <summary>
    /// Fills the bar at a tenth of speed per second of real time. It then snaps the bar to
    /// endNumber and triggers the hero's heavy-attack quake.
    /// </summary>
    IEnumerator UpdateBar(ProgressGui missionGui , float startingNumber, float endNumber, float speed)
    {
        speed = speed * 0.1f;
        float realTime = Time.realtimeSinceStartup;
        float currentNumber = startingNumber;
        float delta = 0f;

        while (currentNumber < endNumber)
        {
            delta = Time.realtimeSinceStartup - realTime;
            missionGui.UpdateBar(currentNumber);
            currentNumber += delta * speed;
            realTime = Time.realtimeSinceStartup;
            yield return new WaitForEndOfFrame();
        }
        missionGui.UpdateBar(endNumber);
        RunnerHero.current.HeavyAttackQuake();
    }

    /// <summary>
    /// Counts text from startingNumber to endNumber in real time. The speed argument is replaced by
    /// 1.5 times the span, so every count lasts about two thirds of a second. For example, 0 to 200
    /// advances 300 per second. If the start is not below the end, the loop is skipped and only the
    /// final value is written. reverse shows endNumber minus the count, and hasDigits formats with
    /// "n0".
    /// </summary>
    IEnumerator TransitionText(Text text, int startingNumber, int endNumber, string prefix, string suffix,float speed,bool reverse,bool hasDigits)
    { 
        speed = (endNumber - startingNumber) * 1.5f;
        float realTime = Time.realtimeSinceStartup;
        float currentNumber = startingNumber;
        float delta = 0f;
        int number = 0;

        while (currentNumber < endNumber)
        {
            if (alertGui.gameObject.activeSelf)
            {
                while (alertGui.gameObject.activeSelf)
                {
                    yield return new WaitForEndOfFrame();
                }
                // Restarts the clock after the alert closes, so the time spent under the alert is
                // not added in one jump.
                realTime = Time.realtimeSinceStartup;
            }
            delta = Time.realtimeSinceStartup - realTime;
            currentNumber += delta * speed;
            if (currentNumber < 0f) currentNumber = 0f;

            // A "%" suffix is dropped once the count reaches 100.
            if (currentNumber >= 100f && suffix == "%") suffix = "";

            if (reverse)
            {
                number = (int)(endNumber - currentNumber);
            }
            else
            {
                number = (int)currentNumber;
            }

            if (hasDigits)
            {
                text.text = prefix + number.ToString("n0") + suffix;
            }
            else
            {
                text.text = prefix + number.ToString() + suffix;
            }
            realTime = Time.realtimeSinceStartup;
            yield return new WaitForEndOfFrame();

        }
        // Without reverse, the final text is endNumber exactly, which removes any float overshoot
        // from the last step.
        if (reverse)
        {
            number = (int)(endNumber - currentNumber);
        }
        else
        {
            number = endNumber;
        }
        if (hasDigits)
        {
            text.text = prefix + number.ToString("n0") + suffix;
        }
        else
        {
            text.text = prefix + number.ToString() + suffix;
        }
    }



    /// <summary>
    /// Returns this run's amount for the mission's type and zeroes that stat in endScore, so the
    /// amount is handed out once. Keys, types not listed, and an Upgrade with an unlisted secondary
    /// give 0. A listed Upgrade returns the buff's current level, not a run amount.
    /// </summary>
    int GetAddNumber(MissionDetail mission)
    {
        int addNumber = 0;
        switch (mission.missionType)
        {
            case MissionType.Collect:
                addNumber += endScore.collectableCount;
                endScore.collectableCount = 0;
                break;
            case MissionType.Bash:
                addNumber += endScore.bashed;
                endScore.bashed = 0;
                break;
            case MissionType.PowerUp:
                addNumber += endScore.powerups;
                endScore.powerups = 0;
                break;
            case MissionType.Revive:
                addNumber += endScore.revive;
                endScore.revive = 0;
                break;
            case MissionType.Sakura:
                addNumber += endScore.sakuraCount;
                endScore.sakuraCount = 0;
                break;
            case MissionType.Keys:
                break;
            case MissionType.Kill:
                addNumber += endScore.killCount;
                endScore.killCount = 0;
                break;
            case MissionType.Score:
                addNumber += (int)endScore.currentScore;
                endScore.currentScore = 0;
                break;
            case MissionType.Distance:
                addNumber += (int)endScore.distanceCount;
                endScore.distanceCount = 0;
                break;
            case MissionType.Multiplier:
                addNumber += (int)endScore.multiplierRecord;
                endScore.multiplierRecord = 0;
                break;
            case MissionType.EvadeEnemies:
                addNumber += (int)endScore.evadeEnemies;
                endScore.evadeEnemies = 0;
                break;
            case MissionType.RunWithoutRubies:
                addNumber += (int)endScore.runWithoutRubies;
                endScore.runWithoutRubies = 0;
                break;
            case MissionType.Boss:
                addNumber += endScore.bossCount;
                endScore.bossCount = 0;
                break;
            case MissionType.Jump:
                addNumber += endScore.jumpCount;
                endScore.jumpCount = 0;
                break;
            case MissionType.Slide:
                addNumber += endScore.slideCount;
                endScore.slideCount = 0;
                break;
            case MissionType.Upgrade:
                switch (mission.missionTypeSecondary)
                {
                    case MissionType_Secondary.BuffMagnet:
                        return BuffSkill.GetBuffLevel( BuffSkills.Magnet);
                        
                    case MissionType_Secondary.BuffMultiplier:
                        return BuffSkill.GetBuffLevel(BuffSkills.ComboMaker);

                    case MissionType_Secondary.BuffShuriken:
                                return BuffSkill.GetBuffLevel(BuffSkills.UnlimitedShuriken);
                    case MissionType_Secondary.BuffSpeed:
                     return BuffSkill.GetBuffLevel(BuffSkills.SpeedUp);
                }
                break;
            default:
                return 0;
        }

        return addNumber;
    }

    /// <summary>
    /// Animates slot id toward the stored value plus the added amount, capped at the goal. It then
    /// saves the mission, and when every mission is complete it alerts and renews.
    /// </summary>
    IEnumerator TransitionMission(int id)
    {
        MissionDetail mission = MissionDetail.GetMission(id);
        int startingNumber = mission.currentValue;
        int addNumber = GetAddNumber(mission);

        // After a full set has completed in this showing, later transitions (including those of
        // renewed missions) add nothing from this run.
        if (justCompleted) addNumber = 0;

        // Score, Multiplier and RunWithoutRubies animate from zero rather than from the stored
        // value. Tutorial always adds 1 from a start of 1.
        switch (mission.missionType)
        {
            case MissionType.Score:
                startingNumber = 0;
                break;

            case MissionType.Unlock:
                break;
            case MissionType.Tutorial:
                addNumber = 1;
                startingNumber = 1;
                break;
            case MissionType.Multiplier:
                startingNumber = 0;
                break;
            case MissionType.Upgrade:
                // The buff level is the progress itself, so only its rise past the stored value is added.
                addNumber -= mission.currentValue;
                break;
            case MissionType.RunWithoutRubies:
                startingNumber = 0;
                break;
        }

        // A negative amount, such as a buff level below the stored value, skips both the animation
        // and the save.
        if (addNumber >= 0)
        {
            // Example: current 40, add 30, goal 50. The end is 70, capped to 50, the speed is 90
            // per second, and the count runs from 40 to 50.
            int endNumber = mission.currentValue + addNumber;
            string prefix = mission.GetPrefix() + " <color=#ff0000>";
            string suffix = "</color> " + mission.GetSuffix();
            float speed = addNumber * 3f;

            int goal = mission.goalValue;
            if (endNumber > goal) endNumber = goal;

            float realTime = Time.realtimeSinceStartup;
            float currentNumber = startingNumber;
            float delta = 0f;
            float percent = 0f;

            while (currentNumber < endNumber && currentNumber < goal)
            {
                if (alertGui.gameObject.activeSelf)
                {
                    while (alertGui.gameObject.activeSelf)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                    realTime = Time.realtimeSinceStartup;
                }

                delta = Time.realtimeSinceStartup - realTime;
                if (currentNumber < 0) currentNumber = 0f;

                currentNumber += delta * speed;
                if (currentNumber > endNumber) currentNumber = endNumber;
                // The header shows how many are still needed to reach the goal, not the progress.
                missionGui[id].headerText.text = prefix + (goal - (int)currentNumber).ToString() + suffix;
                SetSpecialText(missionGui[id].headerText, mission);

                realTime = Time.realtimeSinceStartup;

                percent = currentNumber / goal;

                
                missionGui[id].UpdateBar(percent);

                if (percent < 0f) percent = 0f;
                percent *= 100f;

                // At 100% the percent sign is left off.
                missionGui[id].secondaryText.text = ((int)percent).ToString() + (percent >= 100f ? "" : "%");

                yield return new WaitForEndOfFrame();

                if (alertGui.gameObject.activeSelf)
                {
                    while (alertGui.gameObject.activeSelf)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                    realTime = Time.realtimeSinceStartup;
                }
            }

            // The capped end value is stored, so progress never exceeds the goal.
            mission.currentValue = endNumber;
            mission.Save();
            
            // The alert appears as soon as the value is saved. Renewal waits until after the
            // half-second pause and the final redraw.
            bool isComplete = AllMissionsComplete();
            if (isComplete)
            {
                AlertCollectable();
            }

            // Holds for 0.5 s of real time, then redraws the slot from the saved value.
            float endTime = Time.realtimeSinceStartup + 0.5f;
            while (Time.realtimeSinceStartup < endTime)
            {
                yield return new WaitForEndOfFrame();
            }
            percent = (float)mission.currentValue / (float)goal;

            missionGui[id].UpdateBar(percent);

            percent *= 100f;
            missionGui[id].headerText.text = prefix + (goal - endNumber).ToString() + suffix;
            missionGui[id].secondaryText.text = ((int)percent).ToString() + (percent >= 100f ? "" : "%");

            SetSpecialText(missionGui[id].headerText, mission);
            if (isComplete)
            {
                justCompleted = true;
                RenewMissions();
            }
        }
        yield return true;
    }
    
    /// <summary>
    /// Set when a full set completes during a showing. OnEnable clears it.
    /// </summary>
    private bool justCompleted = false;

    bool missionRenewed = false;
    /// <summary>
    /// Runs at most once in Awake and once per showing. It advances the preset; at the last preset
    /// it stops, otherwise it draws and animates three new missions.
    /// </summary>
    private void RenewMissions()
    {
        if (missionRenewed)
        {
            return;
        }
        missionRenewed = true;

        MissionDetail.NextPreset();
        

        if (MissionDetail.MissionMax())
        {
            MissionSetActive(false);
            return;
        }


        for (int i = 0; i < 3; ++i)
        {
            MissionDetail.GetNewMission(i);
            StartCoroutine(TransitionMission(i));
            UpdateMission(i);
        }
    }

    /// <summary>
    /// True only when each of the three missions has reached or passed its goal.
    /// </summary>
    bool AllMissionsComplete()
    {
        for (int i = 0; i < 3; ++i)
        {
            MissionDetail mission = MissionDetail.GetMission(i);
            if (mission.goalValue > mission.currentValue)
            {
                return false;
            }
        }
        return true;
    }

    void Update()
    {
        // In debug mode, F5 shows the reward alert.
        if (RunnerHero.DebugMode && Input.GetKeyUp(KeyCode.F5))
        {
            AlertCollectable();
        }
    }

    /// <summary>
    /// Replaces endScore with an empty table so leftover run stats are not handed to later
    /// missions. It then shows the alert with the preset's reward, plays the reward sound and adds
    /// the reward. The counter and mission coroutines stay paused while the alert is visible.
    /// </summary>
    void AlertCollectable()
    {
        endScore = new ScoreTable();
        alertGui.ChangePrice(MissionDetail.GetPresetMissionReward(MissionDetail.MissionLevel));
        alertGui.gameObject.SetActive(true);
        RunnerHero.current.PlayOneShot(audioReward);
        ScoreTable.ForceAddCollectable(MissionDetail.GetPresetMissionReward());
    }


}
