/*
 * Runs the in-game HUD for a runner level: score and combo display, quota and mission progress
 * bars, health, shuriken stock, lane-grid highlights, pickup sounds, leader tracking and the pause
 * and end overlays. Gameplay code calls the Add* and Use* methods, which record into the shared
 * ScoreTable in currentScore and read combo, buff and mission state from RunnerHero.current.
 * Update then polls each frame: it drains the pickup sound queue, expires the combo, fades grids,
 * advances the quota timer, refreshes the highscore text, moves mission sliders and pays out
 * queued bonus popups. Awake must run RenewLeader before UpdateScore, and LateUpdate clears the
 * per-frame combo guard.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HudSystem : MonoBehaviour
{
	/// <summary>
	/// UpdateCharm reads entries 0 and 1, so at least two charms are needed. AnimateStartQuota
	/// plays CharmStart1 on entry 0 and CharmStart on the rest.
	/// </summary>
	public Transform[] charmHud;

	/// <summary>
	/// Indexed in step with movementGridsAlert and the three-slot highlightTime and highlighted
	/// arrays, so it can hold at most three lanes.
	/// </summary>
	public Transform[] movementGrids;

	public GridAlert[] movementGridsAlert;

	public Transform quotaParent;

	public TextMesh comboText;

	public TextMesh scoreText;

	public TextMesh bonusMultiplierText;

	public TextMesh playerLevelText;

	/// <summary>
	/// The three *Original fields are templates that are cloned once, on first use, into the
	/// matching fields below; only the clones are shown or changed.
	/// </summary>
	public NinpoEffect bossBattleEffectObjectOriginal;

	public NinpoEffect ninpoEffectObjectOriginal;

	public NinpoEffect starMissionObjectOriginal;

	/// <summary>
	/// The first UseIntroSplashEffect call replaces this template with its clone, and later calls
	/// reuse that clone.
	/// </summary>
	public GameObject introSplashObject;

	public NinpoEffect bossBattleEffectObject;

	public NinpoEffect ninpoEffectObject;

	public NinpoEffect starMissionObject;

	public GameObject missionSliderCanvas;

	public GameObject missionCanvas;

	public GameObject missionEndCanvas;

	public GameObject eventSystem;

	public MissionIcon[] missionIcons;

	public GameObject[] missionProgressStars;

	public TextMesh missionCompleteText;

	public TextMesh missionText;

	public TextMesh missionGoalText;

	[HideInInspector]
	public int health = 1;

	public const int maxHealth = 1;

	/// <summary>
	/// Upper bound for quotaCurrent. For a time quota it is the limit in seconds.
	/// </summary>
	private float quotaMax = 100f;

	public Transform pivot;

	public Transform skipButton;

	public GameObject useSkillButton;

	public TextMesh useSkillText;

	public Camera hudCamera;

	public TextMesh leaderHighscore;

	public TextMesh alertHud;

	public LeaderBoard leaderBoard;

	private LeaderScore currentLeader;

	public bool quotaFinished;

	public bool hasMapName;

	public QuotaCondition condition;

	private bool quotaEnabled;

	/// <summary>
	/// Time.time when the quota was set. A time quota's progress is the time elapsed since this
	/// value.
	/// </summary>
	private float quotaTimeStart;

	private float quotaCurrent;

	/// <summary>
	/// Seconds left before the combo ends. AddCombo sets it to 3 and Update counts it down.
	/// </summary>
	private float comboExpiration;

	public const float maxCharge = 10f;

	private float chargeSpeed = 4f;

	private float chargeCurrent;

	/// <summary>
	/// UseShuriken spends from shurikenCurrent. Awake fills it to this value.
	/// </summary>
	public const float maxShuriken = 3f;

	public float shurikenCurrent;

	private float shurikenSpeed = 0.2f;

	public Transform endScreen;

	public Transform pauseScreen;

	public Transform pauseMissionScreen;

	public HudBuffContainer buffHudContainer;

	private GameObject newPauseScreen;

	public AudioClip audioBuff;

	public AudioClip audioBuffSpeedUp;

	public AudioClip audioBuffAutoShuriken;

	public AudioClip audioBuffMultiplier;

	public AudioClip audioBuffMagnet;

	public AudioClip audioCollectable;

	public AudioClip audioCollectable2;

	public AudioClip audioSakura;

	public AudioClip audioKeys;

	public AudioClip audioGift;

	public ScoreTable currentScore;

	/// <summary>
	/// Extra collectable sounds held back once the pitch climbs past 1.6. PlayPickupSoundQueue
	/// plays and drains them.
	/// </summary>
	private int pickupSoundQueue;

	/// <summary>
	/// Time.time at or after which the queue may play. A value of 0 or less means nothing has been
	/// scheduled yet.
	/// </summary>
	private float nextSoundQueuePlay;

	private bool introSplashObjectShown;

	private bool audioCollectabled;

	/// <summary>
	/// Time of the last collectable sound. A gap of more than 0.5 s resets the pitch.
	/// </summary>
	private float lastAudio;

	private float distanceDelta;

	public Transform[] tutorialEnable;

	public Transform[] tutorialDisable;

	[HideInInspector]
	public bool tutorial;

	/// <summary>
	/// Lets the combo grow at most once per frame. LateUpdate clears it.
	/// </summary>
	private bool alreadyAddedKill;

	/// <summary>
	/// Read from the first grid's material in Awake. Highlighted grids fade back toward this
	/// colour.
	/// </summary>
	private Color originalGridColor;

	/// <summary>
	/// One entry per goal value of the current mission, in goal order. Each goal becomes the next
	/// star.
	/// </summary>
	private MissionDetail[] missions;

	/// <summary>
	/// Index of the mission goal being tracked. It equals missions.Length once every goal is met.
	/// </summary>
	private int currentMissionStar;

	private float savedStars;

	public static bool FinishedPopup;

	private bool fadeGridIn;

	private bool fadeGridOut;

	/// <summary>
	/// Seconds of highlight left for each lane. Both arrays have fixed length 3.
	/// </summary>
	private float[] highlightTime = new float[3];

	/// <summary>
	/// True for a normal highlight, which fades out. False for an alert highlight, which is simply
	/// hidden when its time runs out.
	/// </summary>
	private bool[] highlighted = new bool[3];

	private const float highlightAlpha = 1f;

	private const float defaultHighlightTime = 0.1f;

	/// <summary>
	/// While positive, UpdateGridFade only counts this down and leaves every grid as it is.
	/// </summary>
	private float alertTime;

	/// <summary>
	/// Set to 4 by an alert. Each expired lane visited by UpdateGridFade uses one count before the
	/// first loop hides that lane's alert.
	/// </summary>
	private int gridUpdated;

	/// <summary>
	/// True when there is no leader to chase. The HUD then shows the larger of the run score and
	/// the stored high score.
	/// </summary>
	private bool ownHighscore;

	private bool initializedLeaders;

	/// <summary>
	/// Seconds the alertHud message stays up. Alert sets it to 3, and only the ownHighscore branch
	/// of UpdateHighscore counts it down.
	/// </summary>
	private float displayDefeatedFor;

	private bool displayedDefeated;

	public SpriteRenderer chargeBar;

	public GameObject chargeSpriteFull;

	public GameObject chargeSpriteEmpty;

	/// <summary>
	/// Bonus points waiting to be paid out by UpdatePopup once no effect overlay is showing.
	/// </summary>
	private int queuedBonusScored;

	public MeshProgressBar[] missionSliders;

	public MeshProgressBarParent missionSlidersParent;

	public SpriteRenderer[] missionShuriken;

	/// <summary>
	/// The achieved value from the previous UpdateMission pass. A rise in it shakes the sliders.
	/// </summary>
	private float lastMissionAddNumber;

	/// <summary>
	/// Makes sure the lower HUD camera object is active whenever this component is enabled.
	/// </summary>
	public void OnEnable()
	{
		if (!RunnerHero.current.cameraRunner.hudCameraLower.activeSelf)
		{
			RunnerHero.current.cameraRunner.hudCameraLower.SetActive(true);
		}
	}

	/// <summary>
	/// The clone is parented under this object's grandparent and copies the template's local
	/// transform. Turning it off and on again each call makes its enable-time behaviour run again.
	/// </summary>
	public void UseIntroSplashEffect()
	{
		if (!introSplashObjectShown)
		{
			GameObject splashClone = UnityEngine.Object.Instantiate(introSplashObject);
			splashClone.SetActive(false);
			splashClone.transform.parent = base.transform.parent.parent;
			splashClone.transform.localScale = introSplashObject.transform.localScale;
			splashClone.transform.localPosition = introSplashObject.transform.localPosition;
			splashClone.transform.localRotation = introSplashObject.transform.localRotation;
			introSplashObject = splashClone;
			introSplashObjectShown = true;
		}
		introSplashObject.gameObject.SetActive(false);
		introSplashObject.gameObject.SetActive(true);
	}

	/// <summary>
	/// Same clone-once pattern as the splash, except the clone sits under this transform. The boss
	/// name is written before the effect is re-enabled.
	/// </summary>
	public void UseBossBattleEffect(string bossName)
	{
		if (bossBattleEffectObject == null)
		{
			bossBattleEffectObject = UnityEngine.Object.Instantiate(bossBattleEffectObjectOriginal.gameObject).GetComponent<NinpoEffect>();
			bossBattleEffectObject.transform.parent = base.transform;
			bossBattleEffectObject.transform.localPosition = bossBattleEffectObjectOriginal.transform.localPosition;
			bossBattleEffectObject.transform.localRotation = bossBattleEffectObjectOriginal.transform.localRotation;
			bossBattleEffectObject.transform.localScale = bossBattleEffectObjectOriginal.transform.localScale;
		}
		bossBattleEffectObject.secondaryText.text = bossName;
		bossBattleEffectObject.gameObject.SetActive(false);
		bossBattleEffectObject.gameObject.SetActive(true);
	}

	/// <summary>
	/// Display names for the active buff skill. Any skill not listed falls back to its enum name.
	/// </summary>
	public string GetNameSkill()
	{
		switch (RunnerHero.current.currentBuff.skill)
		{
		case BuffSkills.UnlimitedShuriken:
			return "Auto Shuriken";
		case BuffSkills.ComboMaker:
			return "2X Combo";
		case BuffSkills.BackStep:
			return "Back Step";
		case BuffSkills.RunStep:
			return "Dash Attack";
		case BuffSkills.SlashAll:
			return "Slash All";
		case BuffSkills.Magnet:
			return "Magnetic Shield";
		case BuffSkills.SpeedUp:
			return "Speed Up";
		default:
			return RunnerHero.current.currentBuff.skill.ToString();
		}
	}

	/// <summary>
	/// A buff without a timer is labelled "Character Skill". A timed buff shows its level plus one,
	/// so a buff at level 0 reads "LEVEL 1". The method returns true in every case.
	/// </summary>
	public bool UseNinpoEffect()
	{
		if (ninpoEffectObject == null)
		{
			ninpoEffectObject = UnityEngine.Object.Instantiate(ninpoEffectObjectOriginal.gameObject).GetComponent<NinpoEffect>();
			ninpoEffectObject.transform.parent = base.transform;
			ninpoEffectObject.transform.localPosition = ninpoEffectObjectOriginal.transform.localPosition;
			ninpoEffectObject.transform.localRotation = ninpoEffectObjectOriginal.transform.localRotation;
			ninpoEffectObject.transform.localScale = ninpoEffectObjectOriginal.transform.localScale;
		}
		ninpoEffectObject.mainText.text = GetNameSkill();
		int displayedLevel = RunnerHero.current.currentBuff.GetBuffLevel() + 1;
		if (!RunnerHero.current.currentBuff.isTime)
		{
			ninpoEffectObject.secondaryText.text = "Character Skill";
		}
		else
		{
			ninpoEffectObject.secondaryText.text = "LEVEL " + displayedLevel;
		}
		ninpoEffectObject.gameObject.SetActive(false);
		ninpoEffectObject.gameObject.SetActive(true);
		return true;
	}

	public void UseStarMissionEffect()
	{
		if (starMissionObject == null)
		{
			starMissionObject = UnityEngine.Object.Instantiate(starMissionObjectOriginal.gameObject).GetComponent<NinpoEffect>();
			starMissionObject.transform.parent = base.transform;
			starMissionObject.transform.localPosition = starMissionObjectOriginal.transform.localPosition;
			starMissionObject.transform.localRotation = starMissionObjectOriginal.transform.localRotation;
			starMissionObject.transform.localScale = starMissionObjectOriginal.transform.localScale;
		}
		starMissionObject.gameObject.SetActive(false);
		starMissionObject.gameObject.SetActive(true);
	}

	/// <summary>
	/// Maps a tutorial goal to the ScoreTable counter it is checked against. Only the default
	/// branch replaces a null currentScore; the other branches read it directly.
	/// </summary>
	public int GetTutorialQuota(TutorialCondition tutorialCondition)
	{
		switch (tutorialCondition)
		{
		case TutorialCondition.BuffTutorial:
			return currentScore.useSpeedUp;
		case TutorialCondition.CollectRubies:
		case TutorialCondition.AvoidCollectTutorial:
			return currentScore.collectableCount;
		case TutorialCondition.ShurikenTutorial:
			return currentScore.killShurikenCount;
		case TutorialCondition.SwipeTurnTutorial:
			return currentScore.swipeTurnCount;
		case TutorialCondition.SwipeKillTutorial:
			return currentScore.killSwipeSlash;
		case TutorialCondition.SlashAllTutorial:
			return currentScore.activeSkillUse;
		default:
			if (currentScore == null)
			{
				currentScore = new ScoreTable();
			}
			return currentScore.killCount;
		}
	}

	public bool UseRevive(int price)
	{
		// The run's own sakura pays the price when it covers it in full. Otherwise the run's sakura
		// is spent and the rest comes from the saved overall balance, which is written to storage.
		// The affordability check uses both balances added together.
		if (RunnerHero.DebugMode)
		{
			Debug.Log("revive price" + price);
		}
		int totalSakura = currentScore.sakuraCount;
		totalSakura += ScoreTable.GetOverallScore().sakuraCount;
		if (price <= totalSakura)
		{
			if (RunnerHero.DebugMode)
			{
				Debug.Log("reviving");
			}
			if (price <= currentScore.sakuraCount)
			{
				currentScore.sakuraCount -= price;
				currentScore.revive++;
			}
			else
			{
				// Example: price 10, run sakura 4, saved sakura 20. The total of 24 covers the
				// price, but the run's 4 does not, so the saved balance drops by 6 to 14 and the
				// run's sakura drops to 0.
				ScoreTable.GetOverallScore().sakuraCount -= price - currentScore.sakuraCount;
				currentScore.sakuraCount = 0;
				// Keeps the saved balance from being stored below zero.
				if (ScoreTable.GetOverallScore().sakuraCount < 0)
				{
					ScoreTable.GetOverallScore().sakuraCount = 0;
				}
				currentScore.revive++;
				ScoreTable.SaveData();
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Flips the flag on every call, so the two clips alternate. The first call returns
	/// audioCollectable2 because the flag starts false.
	/// </summary>
	public AudioClip GetAudioCollectable()
	{
		audioCollectabled = !audioCollectabled;
		if (audioCollectabled)
		{
			return audioCollectable2;
		}
		return audioCollectable;
	}

	/// <summary>
	/// Called every frame from Update. When the scheduled time has passed and more than one sound
	/// is queued, it cuts the current sound, plays one alternating clip and schedules the next 0.05
	/// s later. Every due frame with a non-empty queue removes one entry, so a queue of exactly one
	/// is dropped without playing.
	/// </summary>
	public void PlayPickupSoundQueue()
	{
		if (nextSoundQueuePlay <= 0f)
		{
			return;
		}
		if (!(nextSoundQueuePlay > Time.time))
		{
			if (pickupSoundQueue > 1)
			{
				base.GetComponent<AudioSource>().Stop();
				if (GameSettings.GetSound())
				{
					base.GetComponent<AudioSource>().PlayOneShot(GetAudioCollectable());
				}
				nextSoundQueuePlay = Time.time + 0.05f;
			}
			if (pickupSoundQueue > 0)
			{
				pickupSoundQueue--;
			}
		}
	}

	public void PlayAudio(AudioClip audioClip)
	{
		// Collectable clips rise 0.02 in pitch per pickup and reset to 1 after a gap of more than
		// 0.5 s. So n quick pickups play at 1 + 0.02n. Past 1.6, each pickup is added to the
		// queue, and once the queue holds more than one, direct playback is skipped.
		if (audioClip == audioCollectable || audioClip == audioCollectable2)
		{
			if (lastAudio + 0.5f < Time.time)
			{
				base.GetComponent<AudioSource>().pitch = 1f;
			}
			lastAudio = Time.time;
			base.GetComponent<AudioSource>().pitch = base.GetComponent<AudioSource>().pitch + 0.02f;
			if (base.GetComponent<AudioSource>().pitch > 1.6f)
			{
				pickupSoundQueue++;
			}
			nextSoundQueuePlay = Time.time + 0.05f;
			if (pickupSoundQueue > 1)
			{
				return;
			}
		}
		else
		{
			// Any other clip plays at normal pitch, which also breaks the collectable pitch run.
			base.GetComponent<AudioSource>().pitch = 1f;
		}
		if (GameSettings.GetSound())
		{
			if (GameSettings.GetSound())
			{
				base.GetComponent<AudioSource>().PlayOneShot(audioClip);
			}
		}
	}

	/// <summary>
	/// A useLeft of -1 marks a buff whose HUD entry has already been removed. Setting it when uses
	/// reach 0 makes the removal happen only once. While uses remain, the label shows the level
	/// plus one as "lvl.n".
	/// </summary>
	public void UpdateBuff()
	{
		if (RunnerHero.current.currentBuff.useLeft == -1f)
		{
			return;
		}
		if (buffHudContainer.HasBuff())
		{
			if (RunnerHero.current.currentBuff.useLeft <= 0f)
			{
				RunnerHero.current.currentBuff.useLeft = -1f;
				buffHudContainer.RemoveBuff();
			}
			else if (buffHudContainer.HasText())
			{
				int displayedLevel = BuffSkill.GetBuffLevel(RunnerHero.current.currentBuff.skill) + 1;
				buffHudContainer.SetText("lvl." + displayedLevel);
			}
		}
	}

	public void ResetScore()
	{
		currentScore = new ScoreTable();
	}

	public float GetDistanceDelta()
	{
		return distanceDelta;
	}

	/// <summary>
	/// Raw distance is scaled by 0.2, so 10 units count as 2. A combo of 3 turns that into 6
	/// points, before AddScoreWithoutBlink applies the level and area multipliers. Time only
	/// accumulates on frames with forward movement, and runWithoutRubies only grows while no
	/// collectable has been taken.
	/// </summary>
	public void AddDistance(float distance)
	{
		distance *= 0.2f;
		currentScore.distanceCount += distance;
		distanceDelta = distance;
		if (currentScore.collectableCount == 0)
		{
			currentScore.runWithoutRubies += distance;
		}
		if (RunnerHero.current.comboCounter == 0)
		{
			AddScoreWithoutBlink(distance);
		}
		else
		{
			AddScoreWithoutBlink(RunnerHero.current.comboCounter * distance);
		}
		if (distance > 0f)
		{
			currentScore.time += Time.deltaTime;
		}
		scoreText.text = currentScore.GetScore(true);
	}

	/// <summary>
	/// Skipped in tutorial mode. It refreshes the leader text and eases the score colour from
	/// BlinkScore's red back to yellow at a rate of ten times the frame time.
	/// </summary>
	public void UpdateScore()
	{
		if (tutorial)
		{
			return;
		}
		UpdateOveralls();
		scoreText.color = Color.Lerp(scoreText.color, new Color(0.9f, 0.9f, 0f), Time.deltaTime * 10f);
	}

	/// <summary>
	/// The two lists are toggled in opposite directions, and SwitchToLevel reverses both.
	/// </summary>
	public void SwitchToTutorial()
	{
		tutorial = true;
		foreach (Transform levelOnly in tutorialDisable)
		{
			levelOnly.gameObject.SetActive(false);
		}
		foreach (Transform tutorialOnly in tutorialEnable)
		{
			tutorialOnly.gameObject.SetActive(true);
		}
	}

	public void SwitchToLevel()
	{
		if (RunnerHero.DebugMode)
		{
			Debug.LogError("SwitchToLevel()");
		}
		tutorial = false;
		foreach (Transform tutorialOnly in tutorialEnable)
		{
			tutorialOnly.gameObject.SetActive(false);
		}
		foreach (Transform levelOnly in tutorialDisable)
		{
			levelOnly.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Shows the tile set's name through the 3 s alert.
	/// </summary>
	public void SetTileName(PivotTileSets tileSet)
	{
		hasMapName = true;
		Alert(tileSet.tileName);
	}

	/// <summary>
	/// Object.Destroy only takes effect at the end of the frame, so the second IsPaused check still
	/// sees the overlay and the close sound plays. The HUD root is reactivated either way.
	/// </summary>
	public void StopPauseScreen()
	{
		if (IsPaused())
		{
			UnityEngine.Object.Destroy(newPauseScreen);
		}
		if (IsPaused())
		{
			UISoundLibrary.PlayClose();
		}
		pivot.parent.gameObject.SetActive(true);
	}

	/// <summary>
	/// Any overlay made by the Start*Screen methods counts as paused, including the end screen.
	/// </summary>
	public bool IsPaused()
	{
		if (newPauseScreen != null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Refused while an overlay is up, while the hero is dying, or while time runs below half
	/// speed. Here StopPauseScreen only reactivates the HUD root, which is then hidden behind the
	/// new overlay.
	/// </summary>
	public void StartPauseScreen()
	{
		if (IsPaused() || RunnerHero.current.isDying || Time.timeScale < 0.5f)
		{
			return;
		}
		StopPauseScreen();
		Transform screenClone = UnityEngine.Object.Instantiate(pauseScreen);
		newPauseScreen = screenClone.gameObject;
		pivot.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Same guards as StartPauseScreen, but it clones the mission pause layout.
	/// </summary>
	public void StartPauseMissionScreen()
	{
		if (!(newPauseScreen != null) && !RunnerHero.current.isDying && !(Time.timeScale < 0.5f))
		{
			StopPauseScreen();
			Transform screenClone = UnityEngine.Object.Instantiate(pauseMissionScreen);
			newPauseScreen = screenClone.gameObject;
			pivot.parent.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Has no guards: any existing overlay is destroyed and replaced, and the clone is activated
	/// explicitly.
	/// </summary>
	public void StartEndScreen()
	{
		StopPauseScreen();
		Transform screenClone = UnityEngine.Object.Instantiate(endScreen);
		screenClone.gameObject.SetActive(true);
		newPauseScreen = screenClone.gameObject;
		pivot.parent.gameObject.SetActive(false);
	}

	public void AddSwipeTurn()
	{
		currentScore.swipeTurnCount++;
	}

	public void AddActiveSkillUse()
	{
		currentScore.AddActiveSkillUse();
	}

	/// <summary>
	/// Records the kill, extends the combo and refreshes the leader display.
	/// </summary>
	public void AddKill(int id, bool shuriken, PlayerDeath playerDeath)
	{
		currentScore.AddKill(0, shuriken, playerDeath);
		AddCombo();
		UpdateScore();
	}

	/// <summary>
	/// The queued bonus is 1000 times currentScore.bossCount as read after AddBossKill; a count of
	/// 3 queues 3000.
	/// </summary>
	public void AddBossKill(int id)
	{
		currentScore.AddBossKill();
		AddBonusScorePopup(currentScore.bossCount * 1000);
		UpdateScore();
	}

	/// <summary>
	/// Fires only on the addition that crosses the threshold. With a score of 950 and an addition
	/// of 80, 950 &lt; 1000 and 1030 ≥ 1000, so it alerts once.
	/// </summary>
	public void AlertReached(int points, float add)
	{
		if (currentScore.currentScore < points && currentScore.currentScore + add >= points)
		{
			Alert("<size=40>score reached</size>\n<color=#ffff00>" + points.ToString("n0") + "</color>");
		}
	}

	/// <summary>
	/// Returns 1 + 0.5 × sceneId of the current tile set; scene 0 gives 1 and scene 2 gives 2.
	/// </summary>
	public float GetAreaMultiplier()
	{
		float multiplier = RunnerHero.current.tileCanvas.tileSet[RunnerHero.current.tileCanvas.currentTileSet].sceneId;
		multiplier *= 0.5f;
		return multiplier + 1f;
	}

	public void AddScore(float amount)
	{
		BlinkScore();
		AddScoreWithoutBlink(amount);
	}

	/// <summary>
	/// Non-positive amounts are ignored. Both multipliers are applied before the threshold checks,
	/// so the alerts compare final points; 10 base points with a level multiplier of 2 in scene 2
	/// adds 40.
	/// </summary>
	public void AddScoreWithoutBlink(float amount)
	{
		if (!(amount <= 0f))
		{
			amount *= ScoreTable.GetLevelScoreMultiplier();
			amount *= GetAreaMultiplier();
			AlertReached(1000, amount);
			AlertReached(2000, amount);
			AlertReached(5000, amount);
			AlertReached(10000, amount);
			AlertReached(20000, amount);
			AlertReached(50000, amount);
			AlertReached(100000, amount);
			currentScore.AddScore(amount);
		}
	}

	/// <summary>
	/// The first kill starts the combo at 2, and each later kill adds 1. An active ComboMaker adds
	/// 1 more, so a fresh combo under that buff starts at 3. The guard allows one increment per
	/// frame, the highest combo is kept as multiplierRecord, and every increment restarts the 3 s
	/// timer.
	/// </summary>
	public void AddCombo()
	{
		if (!alreadyAddedKill)
		{
			alreadyAddedKill = true;
			if (RunnerHero.current.comboCounter == 0)
			{
				RunnerHero.current.comboCounter = 2;
			}
			else
			{
				RunnerHero.current.comboCounter++;
			}
			if (RunnerHero.current.isSkillUsable(BuffSkills.ComboMaker))
			{
				RunnerHero.current.comboCounter++;
			}
			if (currentScore.multiplierRecord < RunnerHero.current.comboCounter)
			{
				currentScore.multiplierRecord = RunnerHero.current.comboCounter;
			}
			comboExpiration = 3f;
			UpdateComboGui();
		}
	}

	/// <summary>
	/// Resets the counter and hides the combo widget, which is the text's grandparent.
	/// </summary>
	public void EndCombo()
	{
		RunnerHero.current.comboCounter = 0;
		comboText.transform.parent.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Skipped during tutorials. A visible widget plays the "ComboAdd2" bump; a hidden one is shown
	/// with its intro animation, and the text object is cycled so its enable-time behaviour runs
	/// again.
	/// </summary>
	public void UpdateComboGui()
	{
		if (RunnerHero.current.HasTutorial())
		{
			return;
		}
		comboText.GetComponent<Animation>().Stop();
		if (comboText.transform.parent.parent.gameObject.activeSelf)
		{
			comboText.GetComponent<Animation>().Play("ComboAdd2");
		}
		else
		{
			comboText.transform.parent.parent.gameObject.SetActive(true);
			comboText.GetComponent<Animation>().Play("comboanimation");
			comboText.gameObject.SetActive(false);
			comboText.gameObject.SetActive(true);
		}
		comboText.text = RunnerHero.current.comboCounter + "X";
	}

	/// <summary>
	/// SetQuotaCurrent clamps to quotaMax, so reaching the limit makes these equal and ends the
	/// quota. Time quotas skip the start animation because UpdateHUD calls this every frame.
	/// </summary>
	public void UpdateQuotaText()
	{
		if (quotaCurrent == quotaMax)
		{
			DisableQuota();
		}
		else
		{
			if (condition != QuotaCondition.TimeQuota)
			{
				AnimateStartQuota();
			}
		}
	}

	public void AnimateStartQuota()
	{
		quotaParent.GetComponent<Animation>().Stop();
		quotaParent.GetComponent<Animation>().Play("QuotaStart");
		for (int i = 0; i < charmHud.Length; i++)
		{
			charmHud[i].GetComponent<Animation>().Stop();
			if (i == 0)
			{
				charmHud[i].GetComponent<Animation>().Play("CharmStart1");
			}
			else
			{
				charmHud[i].GetComponent<Animation>().Play("CharmStart");
			}
		}
	}

	/// <summary>
	/// Counts only for an enabled kill quota, but the start animation plays regardless.
	/// </summary>
	public void AddQuotaCurrent()
	{
		if (condition == QuotaCondition.KillQuota && quotaEnabled)
		{
			SetQuotaCurrent(quotaCurrent + 1f);
		}
		AnimateStartQuota();
	}

	/// <summary>
	/// For example, SetQuota(20) sets up a kill quota at 0 of 20.
	/// </summary>
	public void SetQuota(float newMax)
	{
		condition = QuotaCondition.KillQuota;
		quotaCurrent = 0f;
		quotaTimeStart = Time.time;
		SetQuotaMax(newMax);
		EnableQuota();
	}

	/// <summary>
	/// Resets progress and re-enables the quota without touching quotaMax. SetTutorial and
	/// SetCollect work the same way.
	/// </summary>
	public void SetNoQuota()
	{
		condition = QuotaCondition.NoQuota;
		quotaCurrent = 0f;
		quotaTimeStart = Time.time;
		EnableQuota();
	}

	public void SetTutorial()
	{
		condition = QuotaCondition.Tutorial;
		quotaCurrent = 0f;
		quotaTimeStart = Time.time;
		EnableQuota();
	}

	public void SetCollect()
	{
		condition = QuotaCondition.Collect;
		quotaCurrent = 0f;
		quotaTimeStart = Time.time;
		EnableQuota();
	}

	public void EndPlatformer()
	{
	}

	/// <summary>
	/// Unlike the other setters, this keeps quotaCurrent and quotaTimeStart.
	/// </summary>
	public void StartPlatformer()
	{
		condition = QuotaCondition.Platformer;
		EnableQuota();
		RunnerHero.current.StartPlatforming();
	}

	/// <summary>
	/// For example, a 30 s limit set at Time.time 100 has UpdateHUD raise the current value each
	/// frame. At 130 it is clamped to 30, and that ends the quota.
	/// </summary>
	public void SetTimeQuota(float timeLimit)
	{
		quotaCurrent = 0f;
		quotaTimeStart = Time.time;
		condition = QuotaCondition.TimeQuota;
		SetQuotaMax(timeLimit);
		EnableQuota();
	}

	/// <summary>
	/// A negative limit becomes 0. Re-applying the current value clamps it to the new limit.
	/// </summary>
	public void SetQuotaMax(float newMax)
	{
		if (newMax < 0f)
		{
			newMax = 0f;
		}
		quotaMax = newMax;
		SetQuotaCurrent(quotaCurrent);
	}

	public void SetQuotaCurrent(float newCurrent)
	{
		if (newCurrent > quotaMax)
		{
			newCurrent = quotaMax;
		}
		if (newCurrent < 0f)
		{
			newCurrent = 0f;
		}
		quotaCurrent = newCurrent;
		UpdateQuotaText();
	}

	/// <summary>
	/// "QuotaLoop" only starts once no quota animation is playing, so "QuotaStart" always finishes
	/// first.
	/// </summary>
	public void UpdateHUD()
	{
		if (!quotaParent.GetComponent<Animation>().isPlaying)
		{
			quotaParent.GetComponent<Animation>().Play("QuotaLoop");
		}
		UpdateShuriken();
		if (condition == QuotaCondition.TimeQuota)
		{
			SetQuotaCurrent(Time.time - quotaTimeStart);
			UpdateQuotaText();
		}
	}

	/// <summary>
	/// In god mode or a tutorial, health stays unchanged.
	/// </summary>
	public void SetHealth(int newHealth)
	{
		if (RunnerHero.current.godMode || tutorial)
		{
			return;
		}
		// Health is held between 0 and 1. Values above 1 are clamped to 1 and values below 0 to 0,
		// so with maxHealth 1 the only values that can be stored are 0 and 1.
		if (newHealth > maxHealth)
		{
			newHealth = maxHealth;
		}
		if (newHealth < 0)
		{
			newHealth = 0;
		}
		health = newHealth;
	}

	public void DamageHealth()
	{
		SetHealth(health - 1);
	}

	public void AddHealth()
	{
		SetHealth(health + 1);
	}

	/// <summary>
	/// Only the first call after EnableQuota marks the quota finished and resets the condition.
	/// </summary>
	public void DisableQuota()
	{
		if (quotaEnabled)
		{
			quotaEnabled = false;
			quotaFinished = true;
			condition = QuotaCondition.NoQuota;
		}
	}

	public void EnableQuota()
	{
		quotaEnabled = true;
		quotaFinished = false;
	}

	/// <summary>
	/// Each charm goes back to idle once its start animation has finished.
	/// </summary>
	private void UpdateCharm()
	{
		if (!charmHud[0].GetComponent<Animation>().isPlaying)
		{
			charmHud[0].GetComponent<Animation>().Play("CharmIdle");
		}
		if (!charmHud[1].GetComponent<Animation>().isPlaying)
		{
			charmHud[1].GetComponent<Animation>().Play("CharmIdle2");
		}
	}

	private void ChangeShurikenSpeed(float speed)
	{
		shurikenSpeed = speed;
	}

	public void UseShurikenAll()
	{
		shurikenCurrent = 0f;
	}

	/// <summary>
	/// Spends one shuriken unless Auto Shuriken is active or none are left; tutorials spend
	/// nothing. The result is truncated to a whole number, so 2.6 becomes 1.6 and then 1.
	/// </summary>
	public void UseShuriken()
	{
		if (!RunnerHero.current.isSkillUsable(BuffSkills.UnlimitedShuriken) && !(shurikenCurrent <= 0f))
		{
			if (!tutorial)
			{
				shurikenCurrent--;
				shurikenCurrent = (int)shurikenCurrent;
			}
		}
	}

	private void UpdateShuriken()
	{
	}

	/// <summary>
	/// Returns true while the stock is at or above maxShuriken, as it is right after Awake.
	/// </summary>
	public bool ShurikenIsFinished()
	{
		return shurikenCurrent >= maxShuriken;
	}

	/// <summary>
	/// Speed Up also grants temporary invincibility. The HUD shows RunnerHero.selectedCurrentBuff
	/// rather than the skill argument. Only the four listed skills play a sound and count as a
	/// power-up.
	/// </summary>
	public void ChangeBuff(BuffSkills skill)
	{
		if (skill == BuffSkills.SpeedUp)
		{
			RunnerHero.current.GiveTemporaryInvincibility();
		}
		buffHudContainer.ChangeBuff(RunnerHero.selectedCurrentBuff);
		switch (skill)
		{
		case BuffSkills.Magnet:
			PlayAudio(audioBuffMagnet);
			AddPowerUp();
			break;
		case BuffSkills.ComboMaker:
			PlayAudio(audioBuffMultiplier);
			AddPowerUp();
			break;
		case BuffSkills.SpeedUp:
			PlayAudio(audioBuffSpeedUp);
			AddPowerUp();
			break;
		case BuffSkills.UnlimitedShuriken:
			PlayAudio(audioBuffAutoShuriken);
			AddPowerUp();
			break;
		}
	}

	public float GetSavedStars()
	{
		return savedStars;
	}

	/// <summary>
	/// Builds one MissionDetail per goal, each starting at 0. One result icon is dimmed per whole
	/// saved star; with 2.5 saved stars and three goals, icons 0 and 1 are dimmed. missionShuriken
	/// needs at least as many entries as there are goals. Score, survive-time and distance missions
	/// turn off the slider shake.
	/// </summary>
	private void InitMission()
	{
		currentMissionStar = 0;
		foreach (MissionIcon missionIcon in missionIcons)
		{
			missionIcon.ChangeIcon(RunnerHero.current.GetMission().GetMissionType(), RunnerHero.current.GetMission().GetMissionTypeSecondary());
		}
		missions = new MissionDetail[RunnerHero.current.GetMission().GetMissionGoal().Length];
		savedStars = MissionWindow.GetSavedStars(RunnerHero.current.GetMission().missionId);
		if (RunnerHero.current.GetMission().GetMissionType() == MissionType.Score || RunnerHero.current.GetMission().GetMissionType() == MissionType.SurviveTime || RunnerHero.current.GetMission().GetMissionType() == MissionType.Distance)
		{
			missionSlidersParent.NoShake();
		}
		float starsLeft = savedStars;
		for (int j = 0; j < missions.Length; j++)
		{
			if (starsLeft >= 1f)
			{
				missionShuriken[j].color = Color.white * 0.5f;
			}
			starsLeft -= 1f;
		}
		for (int k = 0; k < missionSliders.Length; k++)
		{
			missionSliders[k].ChangeValue(0f);
		}
		for (int l = 0; l < missions.Length; l++)
		{
			missionSliders[currentMissionStar].ChangeValue(0f);
			missions[l] = new MissionDetail(RunnerHero.current.GetMission().GetMissionType(), RunnerHero.current.GetMission().GetMissionTypeSecondary(), 0, RunnerHero.current.GetMission().GetMissionGoal()[l], false);
		}
		missionCompleteText.text = "Mission " + RunnerHero.current.GetMission().missionId;
		missionText.text = MissionWindow.GetMissionMainName(RunnerHero.current.GetMission().GetMissionType(), RunnerHero.current.GetMission().GetMissionTypeSecondary());
	}

	private void UpdateSkillText()
	{
		if (useSkillText != null)
		{
			useSkillText.text = RunnerHero.current.playerModel.costume.GetActiveSkill();
		}
	}

	/// <summary>
	/// RenewLeader has to run before UpdateScore, because UpdateHighscore reads currentLeader. When
	/// SetHealth does not return early, the health calls go 1→0→1→0→0→1→1 and end full. The level
	/// text shows currentLevel plus one.
	/// </summary>
	private void Awake()
	{
		FinishedPopup = false;
		currentScore = new ScoreTable();
		InitMission();
		RenewLeader();
		originalGridColor = movementGrids[0].GetComponent<Renderer>().material.GetColor("_Color");
		UpdateScore();
		DamageHealth();
		AddHealth();
		DamageHealth();
		DamageHealth();
		AddHealth();
		AddHealth();
		chargeCurrent = maxCharge;
		shurikenCurrent = maxShuriken;
		bonusMultiplierText.text = ScoreTable.GetLevelScoreMultiplier() + "X";
		playerLevelText.text = (ScoreTable.currentLevel + 1).ToString();
	}

	/// <summary>
	/// Replaces the table made in Awake with a fresh one, so anything recorded between Awake and
	/// Start is discarded.
	/// </summary>
	private void Start()
	{
		currentScore = new ScoreTable();
		UpdateSkillText();
	}

	/// <summary>
	/// Sound is checked here and again inside PlayAudio.
	/// </summary>
	public void GetSlotMachine()
	{
		RunnerHero.current.slotMachineFound = true;
		if (GameSettings.GetSound())
		{
			PlayAudio(audioGift);
		}
	}

	/// <summary>
	/// The gray tint is a flash; UpdateSkillBar eases it back to white each frame.
	/// </summary>
	public void AddExtraChargeBar(float multiplier)
	{
		RunnerHero.current.AddExtraChargeBar(multiplier);
		chargeBar.color = Color.gray;
	}

	public void AddCollectable(CollectableType collectableType)
	{
		switch (collectableType)
		{
			case CollectableType.SlotMachine:
				GetSlotMachine();
				break;
			case CollectableType.Key:
				// Keys score 40 and sakura 50, before the multipliers applied in
				// AddScoreWithoutBlink.
				currentScore.AddKeys();
				// A Keys, Sakura or Rubies slot-machine reward doubles the matching pickup.
				if (RunnerHero.current.slotMachineBonus == SlotMachineRewardType.Keys)
				{
					currentScore.AddKeys();
				}
				if (GameSettings.GetSound())
				{
					PlayAudio(audioKeys);
				}
				AddScore(40f);
				break;
			case CollectableType.MemoryFragment:
				currentScore.AddSakura();
				if (RunnerHero.current.slotMachineBonus == SlotMachineRewardType.Sakura)
				{
					currentScore.AddSakura();
				}
				if (GameSettings.GetSound())
				{
					// Sakura plays through the hero's audio rather than PlayAudio, so the
					// collectable pitch run is left alone.
					RunnerHero.current.PlayOneShot(audioSakura);
				}
				AddScore(50f);
				break;
			default:
				// Rubies count once, plus one when the costume doubles rubies and one for a Rubies
				// slot bonus, so a pickup counts up to three. Each pickup scores 5 before
				// multipliers.
				AddExtraChargeBar(1f);
				PlayAudio(GetAudioCollectable());
				RunnerHero.current.playerModel.costume.CollectBlink();
				if (RunnerHero.current.playerModel.costume.CanDoubleRubies())
				{
					currentScore.AddCollectable();
				}
				if (RunnerHero.current.slotMachineBonus == SlotMachineRewardType.Rubies)
				{
					currentScore.AddCollectable();
				}
				currentScore.AddCollectable();
				AddScore(5f);
				break;
		}
	}

	public void HighlightGridAll()
	{
		for (int i = 0; i < movementGrids.Length; i++)
		{
			HighlightGrid(i);
		}
	}

	public void RemoveGrid()
	{
		for (int i = 0; i < movementGrids.Length; i++)
		{
			movementGrids[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Gives a 0.5 s highlight that fades. If the red channel still matches the original, the
	/// original colour is used; otherwise the current tint, such as an alert's red, is kept. Either
	/// way alpha is set to full.
	/// </summary>
	public void HighlightGrid(int i)
	{
		if (RunnerHero.current.isDying)
		{
			return;
		}
		fadeGridOut = true;
		Color color = movementGrids[i].GetComponent<Renderer>().material.GetColor("_Color");
		highlightTime[i] = 0.5f;
		highlighted[i] = true;
		if (color.r == originalGridColor.r)
		{
			color = originalGridColor;
		}
		movementGrids[i].GetComponent<Renderer>().material.SetColor("_Color", new Color(color.r, color.g, color.b, highlightAlpha));
		movementGrids[i].gameObject.SetActive(true);
	}

	/// <summary>
	/// An alert turns the lane red with no fade and hides it 0.1 s after alertTime runs out. While
	/// alertTime is positive, fading of every lane is paused. The lane and its alert object are
	/// both made visible.
	/// </summary>
	public void HighlightAlertGridWithTime(int grid, float time)
	{
		if (RunnerHero.current.isDying)
		{
			return;
		}
		if (RunnerHero.current.BackwardScene())
		{
		}
		if (!movementGrids[grid].gameObject.activeSelf)
		{
			movementGrids[grid].gameObject.SetActive(true);
		}
		if (!movementGridsAlert[grid].gameObject.activeSelf)
		{
			movementGridsAlert[grid].gameObject.SetActive(true);
		}
		gridUpdated = 4;
		highlightTime[grid] = defaultHighlightTime;
		highlighted[grid] = false;
		alertTime = time;
		fadeGridOut = true;
		Color color = movementGrids[grid].GetComponent<Renderer>().material.GetColor("_Color");
		movementGrids[grid].GetComponent<Renderer>().material.SetColor("_Color", new Color(255f, 0f, 0f, 1f));
	}

	public void HighlightAlertGrid(int grid)
	{
		if (RunnerHero.current.isDying)
		{
			return;
		}
		if (RunnerHero.current.BackwardScene())
		{
		}
		HighlightAlertGridWithTime(grid, 0f);
	}

	/// <summary>
	/// Does nothing until a highlight has been requested, and holds everything while an alert timer
	/// runs. Lanes with time left count it down, and normal highlights ease toward the original
	/// colour. Expired lanes are hidden, and their alert uses the mirrored index (0↔2) in a
	/// backward scene. The final pass hides the alert of every hidden lane.
	/// </summary>
	public void UpdateGridFade()
	{
		if (!fadeGridOut && !fadeGridIn)
		{
			return;
		}
		if (alertTime > 0f)
		{
			alertTime -= Time.deltaTime;
			return;
		}
		for (int i = 0; i < movementGrids.Length; i++)
		{
			if (!RunnerHero.current.isDying && highlightTime[i] > 0f)
			{
				highlightTime[i] -= Time.deltaTime;
				if (!highlighted[i])
				{
					continue;
				}
				Color color = movementGrids[i].GetComponent<Renderer>().material.GetColor("_Color");
				if (RunnerHero.current.isDying)
				{
					movementGridsAlert[i].gameObject.SetActive(false);
					movementGrids[i].GetComponent<Renderer>().material.SetColor("_Color", Color.Lerp(color, originalGridColor, Time.deltaTime * 3f));
				}
				else if (color.a > 0.1f)
				{
					movementGrids[i].GetComponent<Renderer>().material.SetColor("_Color", Color.Lerp(color, originalGridColor, Time.deltaTime * 6f));
					if (color.a < 0.1f)
					{
						movementGrids[i].GetComponent<Renderer>().material.SetColor("_Color", originalGridColor);
					}
				}
			}
			else
			{
				int alertIndex = i;
				if (RunnerHero.current.BackwardScene())
				{
					if (alertIndex == 0)
					{
						alertIndex = 2;
					}
					else if (alertIndex == 2)
					{
						alertIndex = 0;
					}
				}
				if (gridUpdated > 0)
				{
					gridUpdated--;
				}
				else
				{
					movementGridsAlert[alertIndex].gameObject.SetActive(false);
				}
				movementGrids[i].gameObject.SetActive(false);
			}
		}
		for (int j = 0; j < movementGrids.Length; j++)
		{
			if (!movementGrids[j].gameObject.activeSelf)
			{
				movementGridsAlert[j].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Targets the lowest leader. With none, the HUD switches to showing its own high score. On the
	/// first call with a leader, any pending alert is hidden.
	/// </summary>
	private void RenewLeader()
	{
		currentLeader = leaderBoard.GetLowestLeader();
		if (currentLeader == null)
		{
			ownHighscore = true;
			displayedDefeated = true;
		}
		else if (!initializedLeaders)
		{
			alertHud.gameObject.SetActive(false);
		}
		initializedLeaders = true;
	}

	/// <summary>
	/// Shows a message for 3 s.
	/// </summary>
	private void Alert(string message)
	{
		alertHud.text = message;
		alertHud.gameObject.SetActive(true);
		displayDefeatedFor = 3f;
	}

	private void BeatLeader()
	{
		RenewLeader();
	}

	/// <summary>
	/// With a leader, it shows the gap still to close: leader 5000 and run 4200 show "800". Passing
	/// the leader picks a new target through RenewLeader and runs again, so the text updates in the
	/// same frame.
	/// </summary>
	private void UpdateHighscore()
	{
		if (displayDefeatedFor <= 0f)
		{
			alertHud.gameObject.SetActive(false);
		}
		if (ownHighscore)
		{
			if (displayDefeatedFor > 0f)
			{
				displayDefeatedFor -= Time.deltaTime;
				if (displayDefeatedFor <= 0f)
				{
					alertHud.gameObject.SetActive(false);
				}
			}
			float runScore = currentScore.currentScore;
			float highScore = ScoreTable.HighScore;
			if (runScore > highScore)
			{
				leaderHighscore.text = ((int)runScore).ToString("n0");
			}
			else
			{
				leaderHighscore.text = ((int)highScore).ToString("n0");
			}
		}
		else
		{
			float runScore = currentScore.currentScore;
			float leaderScore = currentLeader.score;
			if (runScore > leaderScore)
			{
				BeatLeader();
				UpdateHighscore();
			}
			else
			{
				int gap = (int)(leaderScore - runScore);
				leaderHighscore.text = gap.ToString();
			}
		}
	}

	private void BlinkScore()
	{
		scoreText.color = Color.red;
	}

	private void UpdateOveralls()
	{
		UpdateHighscore();
	}

	/// <summary>
	/// Runs after every Update, so the next frame's first kill can extend the combo again.
	/// </summary>
	private void LateUpdate()
	{
		alreadyAddedKill = false;
	}

	/// <summary>
	/// The bar's parent is scaled to the charge fraction, so 3 of 10 gives 0.3. At or above full,
	/// the scale is 1 and the full sprite replaces the empty one.
	/// </summary>
	public void UpdateSkillCharge(float skillCharge, int skillChargeFull)
	{
		Vector3 localScale = chargeBar.transform.parent.localScale;
		if (skillCharge >= skillChargeFull)
		{
			localScale.x = 1f;
			chargeSpriteFull.SetActive(true);
			chargeSpriteEmpty.SetActive(false);
		}
		else
		{
			localScale.x = skillCharge / skillChargeFull;
			chargeSpriteFull.SetActive(false);
			chargeSpriteEmpty.SetActive(true);
		}
		chargeBar.transform.parent.localScale = localScale;
	}

	public void UpdateSkillBar()
	{
		chargeBar.color = Color.Lerp(chargeBar.color, Color.white, Time.deltaTime * 10f);
	}

	/// <summary>
	/// In a backward scene the charge bar is hidden. The skill text is red with no buff, gray with
	/// a buff that cannot be used yet, and white when usable. The button appears the first time the
	/// skill becomes usable.
	/// </summary>
	private void Update()
	{
		PlayPickupSoundQueue();
		if (RunnerHero.current.isDying)
		{
		}
		if (TutorialObject.tutorialSkip)
		{
			if (RunnerHero.current.BackwardScene())
			{
				chargeSpriteFull.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				chargeSpriteFull.transform.parent.gameObject.SetActive(true);
			}
			if (useSkillButton.activeSelf)
			{
				if (!RunnerHero.current.CanUseSkill())
				{
					if (RunnerHero.current.currentBuff.skill == BuffSkills.None)
					{
						if (useSkillText != null)
						{
							useSkillText.color = Color.red;
						}
					}
					else if (useSkillText != null)
					{
						useSkillText.color = Color.gray;
					}
				}
				else if (useSkillText != null)
				{
					useSkillText.color = Color.white;
				}
			}
			else if (RunnerHero.current.CanUseSkill())
			{
				useSkillButton.SetActive(true);
			}
		}
		if (RunnerHero.DebugMode && Input.GetKeyDown(KeyCode.B))
		{
			AddCombo();
		}
		// The timer goes negative after expiring, so EndCombo runs once per combo.
		if (comboExpiration >= 0f)
		{
			comboExpiration -= Time.deltaTime;
			if (comboExpiration <= 0f)
			{
				EndCombo();
			}
		}
		UpdateGridAnim();
		UpdateGridFade();
		UpdateCharm();
		UpdateHUD();
		UpdateScore();
		UpdateMission();
		UpdateSkillBar();
		UpdatePopup();
	}

	/// <summary>
	/// Bonuses add up while they wait, and the popup shows the running total. Tutorials ignore
	/// them.
	/// </summary>
	public void AddBonusScorePopup(int score)
	{
		if (!RunnerHero.current.HasTutorial())
		{
			queuedBonusScored += score;
			RunnerHero.current.scoreTextPopup.text = "+" + queuedBonusScored.ToString("n0");
		}
	}

	/// <summary>
	/// Pays out only after the Ninpo effect has been created and is hidden, with no boss or star
	/// overlay showing and time at 0.8 speed or more. Until then the bonus stays queued. It goes
	/// through AddScore, so the multipliers apply and the score blinks.
	/// </summary>
	private void UpdatePopup()
	{
		if (queuedBonusScored <= 0)
		{
			return;
		}
		if (ninpoEffectObject == null)
		{
		}
		else if (bossBattleEffectObject != null && bossBattleEffectObject.gameObject.activeSelf)
		{
		}
		else if (starMissionObject != null && starMissionObject.gameObject.activeSelf)
		{
		}
		else if (!ninpoEffectObject.gameObject.activeSelf && !(Time.timeScale < 0.8f))
		{
			UISoundLibrary.PlayOkay();
			RunnerHero.current.AddBonusScorePopup(queuedBonusScored);
			AddScore(queuedBonusScored);
			queuedBonusScored = 0;
		}
	}

	/// <summary>
	/// Keeps alert sprites facing the first camera and eases any offset back to their local origin.
	/// </summary>
	private void UpdateGridAnim()
	{
		foreach (GridAlert gridAlert in movementGridsAlert)
		{
			gridAlert.transform.rotation = Camera.allCameras[0].transform.rotation;
			gridAlert.sprite.transform.localPosition = Vector3.Lerp(gridAlert.sprite.transform.localPosition, Vector3.zero, Time.deltaTime * 10f);
		}
	}

	private void FinishMission(int star)
	{
		missionShuriken[star].color = Color.black;
	}

	/// <summary>
	/// Counts full or completed sliders from 0 up to the current goal index.
	/// </summary>
	public int GetStarsCompleted()
	{
		int completed = 0;
		for (int i = 0; i <= currentMissionStar; i++)
		{
			if (i < missionSliders.Length && (missionSliders[i].progress >= 1f || missionSliders[i].complete))
			{
				completed++;
			}
		}
		return completed;
	}

	/// <summary>
	/// Counts partial progress as well; two full bars and a third at 0.4 give 2.4.
	/// </summary>
	public float GetStars()
	{
		float stars = 0f;
		for (int i = 0; i <= currentMissionStar && i < missionSliders.Length; i++)
		{
			if (missionSliders[i].progress >= 1f || missionSliders[i].complete)
			{
				stars += 1f;
				continue;
			}
			float progress = missionSliders[i].progress;
			if (progress <= 0f)
			{
				progress = 0f;
			}
			if (progress >= 1f)
			{
				progress = 1f;
			}
			stars += progress;
		}
		return stars;
	}

	/// <summary>
	/// Runs only once TutorialObject.tutorialSkip is set. Earlier bars are first filled one per
	/// frame: any at 0.9 or less is eased toward 1 and the pass ends there. When every goal is met,
	/// the end canvas replaces the sliders.
	/// </summary>
	private void UpdateMission()
	{
		if (!TutorialObject.tutorialSkip)
		{
			return;
		}
		if (!missionEndCanvas.gameObject.activeInHierarchy)
		{
			for (int i = 0; i < currentMissionStar; i++)
			{
				if (missionSliders[i].progress <= 0.9f)
				{
					missionSliders[i].ChangeValueLerp(1f, Time.deltaTime * 30f);
					return;
				}
				missionSliders[i].ChangeValue(1f);
			}
			if (currentMissionStar >= missions.Length)
			{
				missionSliderCanvas.gameObject.SetActive(false);
				missionCanvas.gameObject.SetActive(false);
				missionEndCanvas.gameObject.SetActive(true);
				return;
			}
			MissionDetail missionDetail = missions[currentMissionStar];
			float achieved = 0f;
			if (missionDetail.missionType == MissionType.Multiplier)
			{
				// A combo counter of 4 counts as 3 toward a multiplier goal.
				achieved = RunnerHero.current.comboCounter;
				if (achieved > 1f)
				{
					achieved -= 1f;
				}
			}
			else if (missionDetail.missionType == MissionType.SurviveTime)
			{
				achieved += currentScore.time;
			}
			else
			{
				achieved = MissionPauseScreen.GetAddNumber(currentScore, missionDetail, missionDetail.missionType, missionDetail.missionTypeSecondary, false);
			}
			if (missionDetail.goalValue <= achieved)
			{
				FinishMission(currentMissionStar);
				missionSliders[currentMissionStar].ChangeValue(1.1f);
				// The new-star event fires only for goals beyond the stars already saved; with 1
				// saved star, goal 0 is marked silently and goal 1 fires it.
				if (currentMissionStar >= (int)GetSavedStars())
				{
					RunnerHero.current.MissionStartGet();
				}
				currentMissionStar++;
				for (int j = 0; j < missionProgressStars.Length; j++)
				{
					missionProgressStars[j].SetActive(currentMissionStar == j);
				}
				if (currentMissionStar >= missions.Length)
				{
					return;
				}
				missionDetail = missions[currentMissionStar];
				return;
			}
			MeshProgressBar meshProgressBar = missionSliders[currentMissionStar];
			int currentValue = missionDetail.currentValue;
			switch (missionDetail.missionType)
			{
			case MissionType.Score:
			case MissionType.Multiplier:
			case MissionType.RunWithoutRubies:
				currentValue = 0;
				break;
			case MissionType.Tutorial:
				// Tutorial missions show a bar based on an achieved value of 1.
				achieved = 1f;
				currentValue = 1;
				break;
			}
			if (lastMissionAddNumber < achieved)
			{
				missionSlidersParent.Shake();
			}
			lastMissionAddNumber = achieved;
			float barProgress = 0f;
			if (currentMissionStar > 0)
			{
				// Later goals are measured from the previous goal. With goals 10 and 25 and 16
				// achieved on the second, the bar is (16 − 10) / (25 − 10) = 0.4.
				barProgress = (achieved - (float)missions[currentMissionStar - 1].goalValue) / ((float)missionDetail.goalValue - (float)missions[currentMissionStar - 1].goalValue);
			}
			else
			{
				barProgress = achieved / missionDetail.goalValue;
			}
			// A bar more than 0.1 behind jumps to 0.1 below its target, then eases the rest of the
			// way.
			if (meshProgressBar.progress < barProgress - 0.1f)
			{
				meshProgressBar.progress = barProgress - 0.1f;
			}
			else
			{
				meshProgressBar.progress = Mathf.Lerp(meshProgressBar.progress, barProgress, Time.deltaTime * 8f);
			}
			if (missionDetail.missionType == MissionType.SurviveTime)
			{
				// Time left is shown as m:ss, so 75.4 s reads "1:15".
				float secondsLeft = missionDetail.goalValue - achieved;
				int seconds = (int)(secondsLeft % 60f);
				int minutes = (int)(secondsLeft / 60f);
				missionGoalText.text = minutes + ":" + seconds.ToString("00");
			}
			else
			{
				missionGoalText.text = (missionDetail.goalValue - achieved).ToString();
			}
		}
	}

	public void AddPlatforming(bool jump)
	{
		// Records the platforming move and extends the hero's slide invincibility.
		currentScore.AddPlatforming(jump);
		RunnerHero.current.ExtraInvincibilitySlide();
	}

	public void AddBash()
	{
		currentScore.bashed++;
	}

	public void AddPowerUp()
	{
		currentScore.powerups++;
	}

	public void AddEndSpeedUp()
	{
		// Feeds useSpeedUp, which GetTutorialQuota checks for the buff tutorial.
		currentScore.useSpeedUp++;
	}

	public void AddEvadeEnemy()
	{
		currentScore.evadeEnemies++;
	}

	public void AddRevive()
	{
		currentScore.revive++;
	}
}
