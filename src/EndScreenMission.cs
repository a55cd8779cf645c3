/*
 * Runs the end-of-run results screen. On enable it copies the HUD's score into a private
 * ScoreTable, credits rubies and sakura, and starts ChangeText, which counts the score up, waits
 * on the detailed-results panel, and then records highscores, lifetime totals and Game Center
 * scores. Awake, through Open, builds the mission panel, saves any better star count and starts
 * TransitionStars. TransitionStars fills the star sliders once allowChangeMission is set and no
 * popup is open. LateUpdate holds the queued popup until the level panel and the stars are both
 * done. The public allowChange flags are set outside this class, and the coroutines wait on them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class EndScreenMission : MonoBehaviour {
	/// <summary>
	/// Set by the first instance to wake; later instances leave it pointing at the first.
	/// </summary>
	public static EndScreenMission endScreenMission;
	public Text scoreText;
	public Text scoreText2;
	public Text distanceText;
	public Text beatenText;
	public Text maxComboText;
	public Text activeSkillText;
	public Text boostUseText;
	public GameObject detailedResults;
	public GameObject afterDetailedResults;
	public GameObject bottomBar;
	public Text leaderScore;
	public SakuraText sakuraText;
	public Text keysText;
	public CurrencyText rubiesText;
	public LevelSystemPanel endScreenLevelSystem;
	/// <summary>
	/// Snapshot of this run's score, copied field by field in OnEnable, so every later step works
	/// from the same numbers.
	/// </summary>
	ScoreTable endScore;
	public Button shareButton;
	public GameObject skipMissionButton;
	/// <summary>
	/// Holds one popup at most; LateUpdate opens it and then clears it.
	/// </summary>
	Popup queuePopup;
	public bool freebieGot;
	public GameObject freebieButton;
	bool skipScoreTransition;
	public bool allowChangeScore;
	public bool allowChangeLevel;
	public bool allowChangeMission;
	public bool allowChangeCurrency;
	bool newHighscore;
	bool detailedResultsFinished;
	/// <summary>
	/// Seconds LateUpdate waits before opening a queued popup. It is never reset, so only the first
	/// queued popup waits.
	/// </summary>
	float popupCountDown = 1f;
	/// <summary>
	/// Shared with TransitionText, which clears it when a count-up starts and sets it when the
	/// count ends; ChangeText waits on it.
	/// </summary>
	bool transitionFinished;
	public Text textLevelArea;
	public Text textMissionLevel;
	public Text textMissionLevel2;
	public Text textMissionMain;
	public Text textMissionSecondary;
	public Text textMissionSpecial;
	public MissionIcon imageMission;
	public Text[] textStars;
	public Slider[] sliderStars;
	public Image[] imageStars;
	public Sprite recordedStarImage;
	bool unlockedMission;
	bool starTransitionFinished;
	bool opened;
	public MissionPlayLatest missionPlayLatest;
	public GameObject unlockAllButton;
	public GameObject shurikenQuotaObject;
	public Text shurikenQuotaMissionText;
	public Text shurikenQuotaShurikenText;
	public NewWeaponPopupSystem newWeaponPopupSystem;
	MissionMapSettings missionSettingsCurrent;
	/// <summary>
	/// Set by UnlockAllStars. It makes Open keep the unlock-all button hidden and makes
	/// TransitionStars fill every slider at once.
	/// </summary>
	bool justUnlockedAll;
	/// <summary>
	/// Best star count stored for the mission before this run's result is saved.
	/// </summary>
	int starsCompleteLast;
	bool finishedReplayStats;
	bool dontShowWeapon;

	/// <summary>
	/// Replaces any popup already queued, so only the latest non-null one is shown.
	/// </summary>
	public void QueuePopup(Popup popup){
		if(popup != null){
			queuePopup = popup;
		}
	}

	public bool PopupsActive(){
		return PopupManager.Instance.AnyPopupIsOpen();
	}

	void OnEnable(){
		if(OverlayManager.Instance){
			OverlayManager.Instance.Open(OverlayMenu.CurrencyBar);
			OverlayManager.Instance.Close(OverlayMenu.LevelSystem);
		}
		endScore = new ScoreTable();
		endScore.collectableCount = RunnerHero.current.hudSystem.currentScore.collectableCount;
		endScore.sakuraCount = RunnerHero.current.hudSystem.currentScore.sakuraCount;

		endScore.currentScore = RunnerHero.current.hudSystem.currentScore.currentScore;
		endScore.killCount = RunnerHero.current.hudSystem.currentScore.killCount;
		endScore.killShurikenCount = RunnerHero.current.hudSystem.currentScore.killShurikenCount;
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
		endScore.activeSkillUse = RunnerHero.current.hudSystem.currentScore.activeSkillUse;
		// Rubies and sakura go to the HUD counters here and to the saved overall totals a few
		// lines below, before any count-up is shown.
		OverlayManager.Instance.currencyHudReference.collectable.AddAmount (endScore.collectableCount);
		OverlayManager.Instance.currencyHudReference.sakura.AddAmount(endScore.sakuraCount);
		// XP counts each non-shuriken kill once and each boss as ten kills, then multiplies by 8:
		// 12 kills with 2 by shuriken and 1 boss gives (12 - 2 + 10) * 8 = 160.
		int xpGain = (endScore.killCount - endScore.killShurikenCount + endScore.bossCount * 10) * 8;
		// Weapon experience acts as a percentage bonus: with 25 the gain is scaled by (25 + 100) *
		// 0.01 = 1.25, so 160 becomes 200.
		endScreenLevelSystem.Init( (float)xpGain * ( ((float)WeaponExperienceText.GetExperience()+100f) * 0.01f ) );
		// On the first enable newHighscore is still false, so this shows the previous best;
		// ChangeText calls it again once a record is known.
		UpdateHighscore();
		// WaitForSeconds in ChangeText and the deltaTime-driven star fill both use scaled time, so
		// the game clock is set back to normal speed first.
		Time.timeScale = 1;
		ScoreTable.GetOverallScore().collectableCount += endScore.collectableCount;
		ScoreTable.GetOverallScore().sakuraCount += endScore.sakuraCount;
		ScoreTable.SaveData();
		StartCoroutine(ChangeText());

		AnalyticsSystem.currentGamePlay.EarnedRubies = RunnerHero.current.hudSystem.currentScore.collectableCount;
		AnalyticsSystem.currentGamePlay.EarnedSakura = RunnerHero.current.hudSystem.currentScore.sakuraCount;
		AnalyticsSystem.currentGamePlay.ReportGamePlay();
	}

	void OnDisable(){
		if(PopupManager.Instance && PopupManager.Instance.AnyPopupIsOpen()){
			PopupManager.Instance.CloseAllPopupSilent();
		}
	}

	/// <summary>
	/// Grants the run's rubies a second time, to both the HUD and the saved total; freebieGot
	/// allows this only once per screen.
	/// </summary>
	public void FreebieDoubleRubie(){
		if(freebieGot == true){
			return;
		}
		freebieGot = true;

		OverlayManager.Instance.currencyHudReference.collectable.AddAmountFreebie(endScore.collectableCount);
		ScoreTable.GetOverallScore().collectableCount += endScore.collectableCount;
		ScoreTable.SaveData();
	}

	void Awake () {
		RunnerHero.current.AnimateGameover();
		Open(RunnerHero.current.GetMission());
		ScoreTable.LoadData();
		if(endScreenMission == null){
			endScreenMission = this;
		}
	}

	/// <summary>
	/// Only Tutorial and Upgrade write text. Any other mission type leaves the text unchanged, and
	/// an Upgrade with an unlisted secondary type leaves just "Upgrade ".
	/// </summary>
	private void SetSpecialText(Text text, MissionDetail mission){
		switch(mission.missionType){
		case MissionType.Tutorial:
			text.text = "Finish Tutorial";
			break;
		case MissionType.Upgrade:
			text.text = "Upgrade ";
			switch(mission.missionTypeSecondary){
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
	/// Returns while the popup is open, so listeners are not stacked. Otherwise it rebinds the
	/// special button so that a press tries UnlockAllStars and then closes the popup, whether or
	/// not the purchase went through.
	/// </summary>
	public void SkipMission(){
		if(PopupManager.Instance.UnlockMission.IsOpen()){
			return;
		}
		PopupManager.Instance.UnlockMission.specialButton.onClick.RemoveAllListeners();
		PopupManager.Instance.UnlockMission.specialButton.onClick.AddListener( ()=> {
			UnlockAllStars();
		});
		PopupManager.Instance.UnlockMission.specialButton.onClick.AddListener(()=>{
			PopupManager.Instance.UnlockMission.Close();
		});
		PopupManager.Instance.UnlockMission.Open();
	}

	/// <summary>
	/// The guard keeps a second call from reopening the popup. The text shows the stored best with
	/// group separators; in an English culture, 12345 appears as 12,345.
	/// </summary>
	void PopupHighscore(){
		if(PopupManager.Instance.NewHighscore.IsOpen()){
			return;
		}
		PopupManager.Instance.NewHighscore.containerDescription.text = ScoreTable.HighScore.ToString("n0");
		PopupManager.Instance.NewHighscore.Open();
	}

	/// <summary>
	/// Special missions never show a best. Otherwise the label turns yellow and the highscore popup
	/// opens only after ChangeText has set newHighscore.
	/// </summary>
	void UpdateHighscore(){
		if(!RunnerHero.current.HasSpecialMission()){
			if(newHighscore){
				leaderScore.color = Color.yellow;
				leaderScore.text = "New Best: " + ScoreTable.HighScore.ToString("n0");
				PopupHighscore();
			}else{
				leaderScore.text = "Best: " + ScoreTable.HighScore.ToString("n0");
			}
		}else{
			leaderScore.color = Color.yellow;
			leaderScore.text = "No Highscore in special missions";
		}
	}

	void SaveToGameCenter(int score, int distance){
		GameCenterManager.Instance.ReportScore("LEADERBOARD_ID_DISTANCE", distance);
		GameCenterManager.Instance.ReportScore("LEADERBOARD_ID_SCORE", score);

	}

	/// <summary>
	/// Called from outside; this is one of the two conditions ChangeText waits for before leaving
	/// the detailed results.
	/// </summary>
	public void DetailedResultsFinished(){
		detailedResultsFinished = true;
	}

	/// <summary>
	/// Drives the results in two phases: first the detailed stats with the score count-up, then the
	/// summary panel, where records and lifetime totals are written.
	/// </summary>
	public IEnumerator ChangeText(){
		bottomBar.SetActive(false);
		if(OverlayManager.Instance){
			OverlayManager.Instance.Close(OverlayMenu.CurrencyBar);
		}
		afterDetailedResults.SetActive(false);
		detailedResults.SetActive(true);
		// Distance is stored in internal units and shown at 0.4 meters each, so 1000 units reads
		// "400 meters".
		distanceText.text = ((int)(endScore.distanceCount*0.4f)).ToString("n0") + " meters";
		beatenText.text = endScore.killCount.ToString("n0") + "";
		maxComboText.text = endScore.multiplierRecord.ToString("n0") + "x";
		activeSkillText.text = endScore.activeSkillUse.ToString("n0");
		boostUseText.text = endScore.powerups.ToString("n0");
		transitionFinished = false;
		StartCoroutine(TransitionText(scoreText2,0,(int)endScore.currentScore,"",(newHighscore ? "" : ""),200,false,true));

		// Holding the mouse or a touch skips the wait for the count-up and the detailed panel, and
		// it also skips the extra three-second pause below.
		yield return new WaitForSeconds(1f);
		while(!transitionFinished || !detailedResultsFinished){
			if(Input.GetMouseButton(0)){
				break;
			}
			yield return new WaitForEndOfFrame();
		}
		if(!Input.GetMouseButton(0)){
			yield return new WaitForSeconds(3f);
		}


		detailedResults.SetActive(false);
		afterDetailedResults.SetActive(true);
		bottomBar.SetActive(true);
		if(OverlayManager.Instance){
			OverlayManager.Instance.Open(OverlayMenu.CurrencyBar);
		}
		// allowChangeScore is public and set elsewhere; until it is set, no record or total is
		// written.
		while(!allowChangeScore){
			yield return new WaitForEndOfFrame();
		}

		float endTime = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup < endTime){
			yield return new WaitForEndOfFrame();
		}
		
		// Records are compared only after these waits. The highscore is kept only outside special
		// missions, while the distance record is kept in every case.
		newHighscore = ScoreTable.HighScore < endScore.currentScore;
		bool newHighdistance = ScoreTable.HighDistance < endScore.distanceCount;
		scoreText.text = ((int)endScore.currentScore).ToString("n0");
		if(newHighscore && !RunnerHero.current.HasSpecialMission()){
			ScoreTable.HighScore = (int)endScore.currentScore;
		}
		if(newHighdistance){
			ScoreTable.HighDistance = (int)endScore.distanceCount;
		}
		if(newHighscore || newHighdistance){
			UpdateHighscore();
		}
		// Each lifetime total is added once per run. The collectable and sakura totals were
		// already added in OnEnable, so only the earned total for rubies is added here.
		ScoreTable.GetOverallScore().earnedCountOverall += endScore.collectableCount;
		ScoreTable.GetOverallScore().currentScore += endScore.currentScore;
		ScoreTable.GetOverallScore().distanceCount += endScore.distanceCount;
		ScoreTable.GetOverallScore().killCount += endScore.killCount;
		ScoreTable.GetOverallScore().bossCount += endScore.bossCount;
		ScoreTable.GetOverallScore().jumpCount += endScore.jumpCount;
		ScoreTable.GetOverallScore().slideCount += endScore.slideCount;
		ScoreTable.GetOverallScore().activeSkillUse += endScore.activeSkillUse;
		ScoreTable.GetOverallScore().runWithoutRubies += endScore.runWithoutRubies;
		ScoreTable.GetOverallScore().evadeEnemies += endScore.evadeEnemies;
		ScoreTable.GetOverallScore().multiplierRecord += endScore.multiplierRecord;
		ScoreTable.GetOverallScore().bashed += endScore.bashed;
		ScoreTable.GetOverallScore().powerups += endScore.powerups;
		ScoreTable.GetOverallScore().revive += endScore.revive;
		ScoreTable.SaveData();
		SaveToGameCenter((int)endScore.currentScore,(int)endScore.distanceCount);
	}
	
	/// <summary>
	/// Nothing starts for zero or negative amounts.
	/// </summary>
	void TransitionCurrency(Text text, int addNumber){
		if(addNumber <= 0){
			return;
		}
		StartCoroutine(CoroutineTransitionCurrency(text,addNumber));
	}
	
	/// <summary>
	/// Shows the gain as "+N" while it waits for allowChangeCurrency, then holds that text for 40
	/// seconds before the loop below.
	/// </summary>
	IEnumerator CoroutineTransitionCurrency(Text text, int addNumber){
		string original = text.text;
		text.text = "+"+addNumber;
		while(!allowChangeCurrency){
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds(40f);
		do{
			text.text = "+"+addNumber;
			yield return null;
		}while(addNumber > 0);

		text.text = original;

		yield return null;
	}
	
	/// <summary>
	/// Counts a Text from startingNumber to endNumber in real time, so it runs even when timeScale
	/// is zero. The speed argument is replaced by 1.5 times the range per second, so any count
	/// takes about two thirds of a second: counting 0 to 3000 moves 4500 per second, about 72 on a
	/// 16 ms frame.
	/// </summary>
	IEnumerator TransitionText(Text text, int startingNumber, int endNumber, string prefix, string suffix, float speed, bool reverse, bool hasDigits){
		if(GameSettings.GetSound()){
			GetComponent<AudioSource>().Play();
		}
		transitionFinished = false;
		speed = (float)(endNumber-startingNumber)*1.5f;
		float realTime = Time.realtimeSinceStartup;
		float currentNumber = (float)startingNumber;
		float delta = 0;
		int number = 0;
		// If endNumber is not above startingNumber, the loop is skipped and the final value is
		// written at once.
		while(currentNumber < endNumber){
			delta = Time.realtimeSinceStartup - realTime;
			currentNumber += delta*speed;
			
			if(currentNumber < 0){
				currentNumber = 0;
			}
			// A "%" suffix is dropped once the value reaches 100.
			if(currentNumber >= 100 && suffix == "%"){
				suffix = "";
			}
			// reverse shows the amount left: with an end of 500 and a current value of 200, it
			// shows 300.
			if(reverse){
				number = (int)(endNumber-currentNumber);
			}else{
				number = (int)(currentNumber);
			}
			if(hasDigits){
				text.text = prefix + number.ToString("n0") + suffix;
			}else{
				text.text = prefix + number.ToString() + suffix;
			}
			// Time is measured from frame to frame, so each step adds only the time since the
			// previous frame.
			realTime = Time.realtimeSinceStartup;
			yield return new WaitForEndOfFrame();
		}
		// The non-reversed count snaps to endNumber, which hides the overshoot of the last step.
		if(reverse){
			number = (int)(endNumber-currentNumber);
		}else{
			number = endNumber;
		}
		
		if(hasDigits){
			text.text = prefix + number.ToString("n0") + suffix;
		}else{
			text.text = prefix + number.ToString() + suffix;
		}
		transitionFinished = true;
		if(GameSettings.GetSound()){
			GetComponent<AudioSource>().Stop();
		}
	}

	public string GetAreaName(int level){
		return MissionWindow.GetAreaName(level);
	}
	
	/// <summary>
	/// Waits for allowChangeMission and for every popup to close, resets the sliders, and then
	/// fills them one star at a time from starsOrig.
	/// </summary>
	public IEnumerator TransitionStars(float starsOrig){
		while(!allowChangeMission){
			yield return new WaitForEndOfFrame();
		}
		while(PopupsActive()){
			yield return new WaitForEndOfFrame();
		}
		float stars = starsOrig;
		// Half a second of real time passes with empty sliders before the fill starts, unless all
		// stars were just bought.
		float waitTill = Time.realtimeSinceStartup + 0.5f;
		for(int i=0; i<sliderStars.Length; i++){
			if(!justUnlockedAll){
				sliderStars[i].value = 0;
			}else{
				sliderStars[i].value = 1;
			}
		}
		if(!justUnlockedAll){
			while(Time.realtimeSinceStartup < waitTill){
				yield return new WaitForEndOfFrame();
			}
		}
		float starFill = 0;
		if(!justUnlockedAll){
			// Each slider takes up to one star from the running total: a starsOrig of 2.4 fills 1,
			// 1 and 0.4, and any slot past the total stays empty.
			for(int i=0; i<sliderStars.Length; i++){
				starFill = 0;
				if(stars >= 1){
					starFill = 1;
				}else if(stars > 0){
					starFill = stars;
				}
				sliderStars[i].value = 0;
				// Stops 0.03 short of the target, because the Lerp branch only gets closer and
				// would never reach starFill exactly.
				while(sliderStars[i].value < starFill - 0.03f){
					if(justUnlockedAll){
						sliderStars[i].value = 1;
						break;
					}
					if(starFill >= 1){
						// A whole star grows at 6 per second, so it fills in about a sixth of a
						// second, while a partial star eases in through Lerp.
						sliderStars[i].value += Time.deltaTime * 6f;
					}else{
						sliderStars[i].value = Mathf.Lerp (sliderStars[i].value, starFill, Time.deltaTime * 3f);
					}
					
					yield return new WaitForEndOfFrame();
				}
				sliderStars[i].value = starFill;
				stars -= 1f;
			}
		}
		// The MissionUnlocked popup is queued only when the next mission is playable and the
		// level-up popup is not showing.
		if(missionPlayLatest.IsLatestMissionPlayable()){
			unlockedMission = true;
		}
		if(!PopupManager.Instance.LeveledUp.IsOpen() && unlockedMission){
			QueuePopup(PopupManager.Instance.MissionUnlocked);
		}
		if(starsOrig == 3f){
			unlockAllButton.SetActive(false);
		}
		// LateUpdate waits on this flag before it opens any queued popup.
		starTransitionFinished = true;
		UpdateReplayStats(unlockedMission, missionSettingsCurrent.missionId, endScore.powerups);


	}
	
	/// <summary>
	/// When debug mode is on, writes log lines for a replayed latest mission, then gathers hash
	/// codes of the two mission text lines into a table.
	/// </summary>
	public void TrackDataMissionLose(int id, int replays, int powerups){
		bool playedLatestMission = missionPlayLatest.playedLatestMission;
		if(playedLatestMission){
			if(RunnerHero.DebugMode) Debug.Log("Replayed latested mission but did not unlocked a new mission");
			if(RunnerHero.DebugMode) Debug.Log("Replays Mission ID " + id + ": " + replays);
			if(RunnerHero.DebugMode) Debug.Log("Powerups Mission ID " + id + ": " + powerups);
		}

		string missionMainDetail = textMissionMain.text;
		string missionSecondaryDetail = textMissionSecondary.text;
		Debug.Log(textMissionMain.text + " || " + textMissionSecondary.text);
		System.Collections.Hashtable customParams = new System.Collections.Hashtable();
		customParams.Add( "Main", missionMainDetail.GetHashCode() );
		customParams.Add( "Secondary", missionSecondaryDetail.GetHashCode() );
	}
	
	public void TrackDataMissionWin(int id, int replays, int powerups){
		bool playedCurrentLatestMission = (!missionPlayLatest.playedLatestMission);
	}

	/// <summary>
	/// Costs 5000 currency. On failure it plays the error sound and opens the no-rubies popup,
	/// changing nothing else. On success it reopens the panel with 3 stars through the two-argument
	/// Open, which has no opened guard, so the best is saved as 3 and the sliders jump to full.
	/// </summary>
	public void UnlockAllStars(){
		if(!ScoreTable.SpendCurrency(5000)){
			UISoundLibrary.PlayWrong();
			PopupManager.Instance.NoRubies.Open();
			return;
		}
		UISoundLibrary.PlayOkay();
		justUnlockedAll = true;
		missionPlayLatest.justUnlocked = false;
		ScoreTable.loadedKeys = false;
		Open(missionSettingsCurrent, 3);
	}

	/// <summary>
	/// Only the first call does anything, and it uses the star count the HUD reports for the run.
	/// </summary>
	public void Open(MissionMapSettings missionSettings){
		if(opened){
			return;
		}
		Open(missionSettings, RunnerHero.current.hudSystem.GetStars());
	}

	void UpdateReplayStats(bool unlockedNewMission, int missionId, int powerupsUse){
		if(finishedReplayStats){
			return;
		}
		finishedReplayStats = true;
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Builds the mission panel and restarts the star animation; the score count-up and ChangeText
	/// go on.
	/// </summary>
	public void Open(MissionMapSettings missionSettings, float stars){
		missionPlayLatest.justUnlocked = false;
		unlockAllButton.SetActive(false);
		shurikenQuotaObject.SetActive(false);
		missionSettingsCurrent = missionSettings;
		ScoreTable.GetKeys();
		opened = true;
		textLevelArea.text = GetAreaName(missionSettings.GetAreaNumber());
		textMissionLevel2.text = textMissionLevel.text = "Mission " + missionSettings.missionId;
		ScoreTable.Init();
		textMissionMain.text = MissionWindow.GetMissionMainName(missionSettings.GetMissionType(), missionSettings.GetMissionTypeSecondary());
		MissionDetail[] missionDetails = new MissionDetail[missionSettings.GetMissionGoal().Length];
		// Read before SetStar below, so the recorded-star sprites and the unlock-all button show
		// the best from earlier runs.
		starsCompleteLast = MissionChecker.GetMissionStars(missionSettings.missionId);
		if(starsCompleteLast < 3 && !justUnlockedAll){
			unlockAllButton.SetActive(true);
		}
		for(int i=0; i<sliderStars.Length; i++){
			sliderStars[i].value = 0;
			if(i < starsCompleteLast){
				imageStars[i].sprite = recordedStarImage;
			}
		}
		// Stars are truncated before saving, so 2.9 stores 2, and the stored value changes only
		// when it beats the old best.
		int starsEarned = (int)stars;
		if(starsCompleteLast < starsEarned){
			ScoreTable.loadedKeys = false;
			MissionChecker.SetStar(missionSettings.missionId, starsEarned);
		}
		if(missionPlayLatest.IsLatestMissionPlayable()){
			shurikenQuotaObject.SetActive(false);
			missionPlayLatest.gameObject.SetActive(true);
		}else{
			shurikenQuotaObject.SetActive(true);
			missionPlayLatest.gameObject.SetActive(false);
		}
		UpdateQuota();
		// Starting and stopping by name lets a second Open, such as the one from UnlockAllStars,
		// cancel the running animation before a new one starts.
		StopCoroutine("TransitionStars");
		StartCoroutine("TransitionStars", stars);
		// textStars must have at least as many entries as the mission has goals.
		for(int i=0; i<missionDetails.Length; i++){
			textStars[i].text = missionSettings.GetMissionGoal()[i].ToString("n0");
			missionDetails[i] = new MissionDetail(missionSettings.GetMissionType(), missionSettings.GetMissionTypeSecondary(), 0, missionSettings.GetMissionGoal()[i], false);
		}
		// The secondary line describes the last goal, so the goal array must not be empty.
		MissionDetail lastDetail = missionDetails[missionSettings.GetMissionGoal().Length - 1];
		imageMission.ChangeIcon(missionSettings.GetMissionType(), missionSettings.GetMissionTypeSecondary());
		string prefix = lastDetail.GetPrefix() + " <color=#ff0000>";
		string suffix = "</color> " + lastDetail.GetSuffix();
		if(lastDetail.missionType == MissionType.SurviveTime){
			int totalSeconds = lastDetail.goalValue;
			// SurviveTime goals are in seconds and shown as m:ss: 125 gives 2 minutes and 5
			// seconds, shown as "2:05".
			int minutes = Mathf.FloorToInt(totalSeconds / 60f);
			int seconds = Mathf.FloorToInt((float)(totalSeconds - minutes * 60));
			string time = string.Format("{0:0}:{1:00}", minutes, seconds);
			textMissionSecondary.text = prefix + time + suffix;
		}else{
			textMissionSecondary.text = prefix + lastDetail.goalValue.ToString("n0") + suffix;
		}
		if(missionSettings.missionMapDetails.special != null){
			textMissionSpecial.gameObject.SetActive(true);
		}else{
			textMissionSpecial.gameObject.SetActive(false);
		}
		if(missionSettings.missionMapDetails.special != null){
			textMissionSpecial.text = missionSettings.missionMapDetails.special.description;
		}
	}

	/// <summary>
	/// True only when the stored best is exactly 3 stars.
	/// </summary>
	public bool CheckIfMissionUnlocked(){
		if(MissionChecker.GetMissionStars(missionSettingsCurrent.missionId) == 3){
			return true;
		}
		return false;
	}

	void UpdateQuota(){
		shurikenQuotaShurikenText.text = missionPlayLatest.missionLatest.GetStarsNeeded().ToString();
		shurikenQuotaMissionText.text = "Mission "+missionPlayLatest.missionLatest.missionId;
	}

	/// <summary>
	/// Runs the popup queue once the level panel and the star fill are both done. With nothing
	/// queued it calls the new-weapon popup every frame. A queued popup opens after the countdown,
	/// and the skip button shows only if the mission lacks 3 stars.
	/// </summary>
	void LateUpdate(){
		if(!endScreenLevelSystem.LevelDone()){
			return;
		}
		if(!starTransitionFinished){
			return;
		}
		if(queuePopup == null){
			newWeaponPopupSystem.Show();
			return;
		}
		if(popupCountDown > 0){
			popupCountDown -= Time.deltaTime;
			return;
		}

		skipMissionButton.SetActive(!CheckIfMissionUnlocked());
		queuePopup.Open();
		queuePopup = null;
	}
}
