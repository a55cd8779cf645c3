/*
 * Shows the player's level, score multiplier and XP bar, and animates newly earned XP into the
 * bar. Init sets the amount to add, and Update adds it a little each frame, levelling up whenever
 * the requirement is met. Without an end screen, Awake calls Init(0). With one, the animation
 * waits for allowChangeLevel and for no popups being active.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSystemPanel : MonoBehaviour {
    public Text levelText;
    public Text multiplierText;
    public Text multiplierTextLevelUp;
    public Text experienceText;
    public Slider experienceSlider;
    public GameObject levelUnlock;

    public EndScreenMission endScreen;

    private float currentXP;
    private float addNumber;
    private bool init;
    private float speed = 10;

    void Awake() {
        if (endScreen == null) {
            Init( 0 );
        }
    }

    /// <summary>
    /// Negative amounts count as zero. Speed is half the amount per second, so any positive amount
    /// drains in about two seconds of scaled time; for example, 300 XP goes in at 150 per second.
    /// </summary>
    public void Init( float add ) {
        if (add < 0) {
            add = 0;
        }

        addNumber = add;
        speed = addNumber * 0.5f;

        init = true;
        currentXP = ScoreTable.currentXP;

        UpdateText();
    }

    void UpdateText() {
        string _lvl = (ScoreTable.currentLevel + 1).ToString();

        if (ScoreTable.IsLastLevel()) {
            experienceSlider.value = 99999;
            experienceSlider.maxValue = 99999;
            experienceText.text = "MAX";
        }
        else {
            experienceSlider.value = currentXP;
            experienceSlider.maxValue = ScoreTable.GetRequiredXP();
            experienceText.text = ((int)currentXP) + " / " + ScoreTable.GetRequiredXP();
        }

        if (endScreen != null) {
            levelText.text = "Level " + _lvl;
        }
        else {
            levelText.text = "Lvl " + _lvl;
        }

        multiplierText.text = ScoreTable.GetLevelScoreMultiplier() + "x";

        if (multiplierTextLevelUp != null) {
            multiplierTextLevelUp.text = "Score Multipler is now " + multiplierText.text;
        }
    }

    void Update() {
        if (!init) {
            return;
        }

        if (endScreen != null) {
            if (!endScreen.allowChangeLevel) {
                return;
            }
            if (endScreen.PopupsActive()) {
                return;
            }
        }

        if (RunnerHero.DebugMode) {
            if (Input.GetKey( KeyCode.Z )) {
                AnimateLevelUpEndscreen();
            }
        }

        UpdatePanel();
    }

    /// <summary>
    /// True once all pending XP has been added. It is also true before Init, since addNumber starts
    /// at 0.
    /// </summary>
    public bool LevelDone() {
        if (addNumber > 0) {
            return false;
        }

        return true;
    }

    void UpdatePanel() {

        //if not at the last level
        if (!ScoreTable.IsLastLevel()) {
            if (addNumber > 0 && !ScoreTable.IsLastLevel()) {
                // The last step overshoots, so the negative remainder is added back to make the
                // net gain equal the Init amount. For example, 3 pending with a step of 5 leaves
                // -2, and adding -2 gives a net 3. Only then is XP saved.
                float _amount = Time.deltaTime * speed;

                currentXP += _amount;
                addNumber -= _amount;

                if (addNumber <= 0) {
                    currentXP += addNumber; //compensate		

                    //fix current xp value just for good luck
                    addNumber = 0;

                    ScoreTable.SaveExp( (int)currentXP );
                }
            }

            // Checked every frame, even with nothing pending. LevelUp resets currentXP to 0, while
            // any remaining pending XP keeps flowing in.
            if (currentXP >= ScoreTable.GetRequiredXP()) {
                LevelUp();
            }
        }

        UpdateText();
    }

    public void AnimateLevelUpEndscreen() {
        RunnerHero.current.endScreenWindow.levelUpParticle.SetActive( true );
        RunnerHero.current.playerModel.costume.animator.Play( "Level Up", 3 );
    }

    /// <summary>
    /// The popup is chosen before ScoreTable.LevelUp runs. A currentLevel of 0 (shown as 1) queues
    /// the first-time popup, 1 queues the characters popup, and higher levels queue the plain one.
    /// </summary>
    void LevelUp() {
        if (endScreen != null) {

            if (ScoreTable.currentLevel + 1 == 1) {
                Debug.LogError( "q'ing leveled up first time" );
                endScreen.QueuePopup( PopupManager.Instance.LeveledUpFirstTime );
            }
            else if (ScoreTable.currentLevel + 1 == 2) {
                Debug.LogError( "q'ing leveled up first char" );
                endScreen.QueuePopup( PopupManager.Instance.LeveledUpCharacters );
            }
            else {
                Debug.LogError( "q'ing leveled up only" );
                endScreen.QueuePopup( PopupManager.Instance.LeveledUp );
            }

            AnimateLevelUpEndscreen();
        }

        if (levelUnlock != null) {
            levelUnlock.SetActive( false );
            // Turning the object off and on again re-runs its enable even when it was already
            // active.
            levelUnlock.SetActive( true );
        }

        UISoundLibrary.PlayOkay();

        ScoreTable.LevelUp();
        currentXP = 0;
    }
}
