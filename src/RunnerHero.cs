using System.Collections;
using UnityEngine;

/// <summary>
/// The player character and run controller. Its static part holds the settings and selections that
/// the menus make for the next run. In a run it follows the pivot route that TileCanvas lays out,
/// reads the touches (lane taps and swipes, jump, slide, slash), keeps the lanes, the speed, the
/// buff or skill in use and the camera state, and drives the HUD, the death, the revive and the end.
/// The hero root follows the route; the model (playerModel) moves sideways between the three lanes.
/// </summary>
public class RunnerHero : MonoBehaviour {

	public static RunnerHero current;

	public static bool DebugMode = false;
	public static bool FirstPlay = false;
	public static bool StoryMode = false;
	public static bool quickStartGame = false;
	public static bool WentToGameplayOrMenu = false;
	public static ControlScheme controlScheme = ControlScheme.InvisibleKeysWithSwipe;

	public static MissionMapSettings SelectedMission;
	public static int selectedCharacterId = 0;
	public static int selectedWeaponSelect = 0;
	public static int selectedScarfSelect = 0;
	public static int selectedShurikenSelect = 0;
	public static CharacterSkill selectedSkill = CharacterSkill.All;
	public static BuffSkills selectedCurrentBuff = BuffSkills.None;
	public static SlotMachineRewardType NextSlotMachineBonus = SlotMachineRewardType.None;

	public const float baseRunSpeed = 30f;
	public const float laneWidth = 4f;

	public HudSystem hudSystem;
	public TileCanvas tileCanvas;
	public CameraRunner3DSystem cameraRunner;
	public MainCharacterModel playerModel;
	public Camera mainCamera;
	public Transform cameraPivot;
	public Transform slashHitBox;
	public Transform cantAttackBalloon;
	public TextMesh scoreTextPopup;
	public ScorePopup scorePopup;
	public GameObject slashEffect;
	public GameObject gameOverHud;
	public SlotMachine slotMachine;
	public EndScreenWindow endScreenWindow;
	public MoveList moveList;
	public SuddenLoadScreen suddenLoadScreen;
	public SpotAudioListener[] spotAudioListeners;
	public SpawnableData alertBalloons;
	public SpawnableData shurikens;
	public SpawnableData smashEffects;
	public SpawnableData skillEffects;
	public SpawnableData impactEffects;
	public Transform spawners;
	public float deathTime = 1f;

	[HideInInspector] public PlatformState platformState = PlatformState.None;
	[HideInInspector] public bool isDying;
	[HideInInspector] public bool godMode;
	[HideInInspector] public bool allowButtonMove = true;
	[HideInInspector] public bool swipeSlash;
	[HideInInspector] public bool endScreenWindowActive;
	[HideInInspector] public bool reverseCameraAfterTurn;
	[HideInInspector] public bool slotMachineFound;
	[HideInInspector] public int comboCounter;
	[HideInInspector] public int cameraJustChanged;
	[HideInInspector] public float tiltRotation;
	[HideInInspector] public float elevationRotation;
	[HideInInspector] public BuffSkill currentBuff = new BuffSkill(BuffSkills.None);
	[HideInInspector] public TutorialObject currentTutorial;
	[HideInInspector] public SlotMachineRewardType slotMachineBonus = SlotMachineRewardType.None;

	private Transform[] route;
	private int routeIndex;
	private SpecialPivot specialPivot;
	private float currentSpeed;
	private int lane = 1;
	private float lockXUntil;
	private CameraState cameraState = CameraState.Default;
	private MapSectionState mapState = MapSectionState.Default;
	private bool cameraRotateAllowed = true;
	private float invincibleUntil;
	private float skillCharge;
	private int spawnCount;
	private bool bossBattle;
	private RunnerEnemySpawner runningSpawner;
	private int tutorialSpawner;
	private TileAmbience tileAmbience;
	private float quake;
	private Vector3 cameraRest;
	private bool touching;
	private bool swipeHandled;
	private Vector2 touchStart;
	private bool frozenForPause;

	/// <summary>
	/// Registered at construction, before any Awake of the run scene: TileCanvas and HudSystem ask
	/// for the mission in their Awake.
	/// </summary>
	public RunnerHero(){
		current = this;
	}

	// ---- mission ----

	/// <summary>
	/// The selected mission; a run started without one (the first play) plays mission 1.
	/// </summary>
	public MissionMapSettings GetMission(){
		if(SelectedMission == null){
			SelectedMission = MissionFullList.GetMission(1);
		}
		return SelectedMission;
	}

	public bool HasSpecialMission(){
		MissionMapSpecialDetails special = GetMission().missionMapDetails.special;
		return special != null && !special.notSpecialMission;
	}

	public void MissionStartGet(){
		hudSystem.UseStarMissionEffect();
	}

	// ---- start and frame ----

	void Start(){
		// The enemies' lists are static: a run begins without the enemies of an earlier run scene.
		RunnerEnemy.remainingEnemies.Clear();
		RunnerEnemy.lockedEnemies.Clear();
		// A quick start (a returning launch) and the first play skip the map's MissionPlay.LoadMission, which opens the play's record.
		if(quickStartGame || AnalyticsSystem.currentGamePlay == null){
			quickStartGame = false;
			AnalyticsSystem.currentGamePlay = new GamePlayAnalytics();
			AnalyticsSystem.currentGamePlay.MissionNumber = GetMission().missionId;
		}
		godMode = GameSettings.GetGodMode();
		slotMachineBonus = NextSlotMachineBonus;
		NextSlotMachineBonus = SlotMachineRewardType.None;
		if(TutorialObject.tutorialSkip){
			hudSystem.SwitchToLevel();
		}else{
			hudSystem.SwitchToTutorial();
		}
		route = tileCanvas.GetCurrentPivotRoute();
		if(!TutorialObject.tutorialSkip){
			route = tileCanvas.GetCurrentPivotRouteTutorialStart();
		}
		TeleportToPivot(0);
		currentSpeed = GetRunSpeed();
		cameraRest = mainCamera.transform.localPosition;
		hudSystem.UseIntroSplashEffect();
	}

	void Update(){
		bossBattle = FindObjectOfType<RunnerEnemyBoss>() != null;
		if(cameraJustChanged > 0){
			cameraJustChanged--;
		}
		UpdatePause();
		if(isDying || frozenForPause){
			return;
		}
		UpdateInput();
		UpdateBuffTime();
		float before = currentSpeed;
		currentSpeed = Mathf.MoveTowards(currentSpeed, GetTargetSpeed(), Time.deltaTime * baseRunSpeed);
		float distance = (before + currentSpeed) * 0.5f * Time.deltaTime;
		FollowRoute(distance);
		hudSystem.AddDistance(distance);
		hudSystem.UpdateBuff();
		hudSystem.UpdateSkillCharge(skillCharge, (int)HudSystem.maxCharge);
		UpdateLane();
		UpdateSpawner();
		if(tileCanvas.endReached && route != null && routeIndex >= route.Length - 1){
			EndGame();
		}
	}

	/// <summary>
	/// The camera turns to face the way the run goes (backward sections look back), but only in a
	/// frame that nothing vetoed (AllowCameraRotate); while it turns, enemies hold still.
	/// </summary>
	void LateUpdate(){
		float yaw = cameraPivot.localEulerAngles.y;
		float target = BackwardScene() ? 180f : 0f;
		reverseCameraAfterTurn = Mathf.Abs(Mathf.DeltaAngle(yaw, target)) > 1f;
		if(!reverseCameraAfterTurn){
			cameraPivot.localRotation = Quaternion.Euler(0, target, 0);
		}else if(cameraRotateAllowed){
			cameraPivot.localRotation = Quaternion.Euler(0, Mathf.LerpAngle(yaw, target, Time.deltaTime * 8f), 0);
		}
		cameraRotateAllowed = true;
		quake = Mathf.Lerp(quake, 0, Time.deltaTime * 10f);
		mainCamera.transform.localPosition = cameraRest + Random.insideUnitSphere * quake;
	}

	/// <summary>
	/// Time stands still while the pause screen is up (the revive screen's opening clip needs it running).
	/// </summary>
	void UpdatePause(){
		bool pause = hudSystem.IsPaused() && !endScreenWindowActive;
		if(pause && !frozenForPause){
			frozenForPause = true;
			Time.timeScale = 0f;
		}else if(!pause && frozenForPause){
			frozenForPause = false;
			ResetTimeScale();
		}
	}

	public void ResetTimeScale(){
		Time.timeScale = IsBulletTime() ? 0.5f : 1f;
	}

	// ---- route ----

	void FollowRoute(float distance){
		int guard = 0;
		while(distance > 0f && route != null && guard++ < 64){
			if(routeIndex + 1 >= route.Length){
				if(tileCanvas.endReached){
					return;
				}
				route = tileCanvas.GetCurrentPivotRoute();
				routeIndex = 0;
				continue;
			}
			Vector3 target = route[routeIndex + 1].position;
			if(specialPivot != null && !specialPivot.onRailWithY){
				target.y = transform.position.y;
			}
			Vector3 to = target - transform.position;
			float length = to.magnitude;
			if(length > 0.001f){
				Vector3 flat = new Vector3(to.x, 0, to.z);
				if(flat.sqrMagnitude > 0.0001f && (specialPivot == null || specialPivot.onRailRotate)){
					float turnSpeed = specialPivot != null ? specialPivot.onRailTurnSpeed : 0f;
					Quaternion heading = Quaternion.LookRotation(flat);
					transform.rotation = turnSpeed > 0f ? Quaternion.Lerp(transform.rotation, heading, Time.deltaTime * turnSpeed * 10f) : heading;
				}
				elevationRotation = to.y / length;
			}
			if(length <= distance){
				transform.position = target;
				distance -= length;
				routeIndex++;
				ReachPivot(route[routeIndex]);
			}else{
				transform.position += to / length * distance;
				distance = 0f;
			}
		}
	}

	/// <summary>
	/// A pivot can carry map sections: they change the run's state and camera, at once, after a
	/// time or after the spawner's sequence, enable an object, hold the lane, or set how the route
	/// is followed.
	/// </summary>
	void ReachPivot(Transform pivot){
		MapSection section = pivot.GetComponent<MapSection>();
		if(section != null){
			ChangeCamera(section.newCamera);
			ChangeState(section.newState);
		}
		MapSectionTimed timed = pivot.GetComponent<MapSectionTimed>();
		if(timed != null){
			StartCoroutine(ApplySectionLater(timed.timeToActivate, timed.newState, timed.newCamera));
		}
		MapSectionAfterSpawn afterSpawn = pivot.GetComponent<MapSectionAfterSpawn>();
		if(afterSpawn != null){
			StartCoroutine(ApplySectionAfterSpawn(afterSpawn.newState, afterSpawn.newCamera));
		}
		MapSectionEnableObject enableObject = pivot.GetComponent<MapSectionEnableObject>();
		if(enableObject != null){
			StartCoroutine(EnableLater(enableObject));
		}
		MapSectionLockX lockX = pivot.GetComponent<MapSectionLockX>();
		if(lockX != null){
			lane = Mathf.Clamp(lockX.onRailLockToArray, 0, 2);
			lockXUntil = Time.time + lockX.onRailLockToTime;
		}
		SpecialPivot special = pivot.GetComponent<SpecialPivot>();
		if(special != null){
			specialPivot = special;
			if(special.startAnimationBefore != null){
				special.startAnimationBefore.Play();
			}
		}
	}

	IEnumerator ApplySectionLater(float time, MapSectionState state, CameraState camera){
		yield return new WaitForSeconds(time);
		ChangeCamera(camera);
		ChangeState(state);
	}

	IEnumerator ApplySectionAfterSpawn(MapSectionState state, CameraState camera){
		while(runningSpawner != null){
			yield return null;
		}
		ChangeCamera(camera);
		ChangeState(state);
	}

	IEnumerator EnableLater(MapSectionEnableObject section){
		yield return new WaitForSeconds(section.actionDelay);
		section.enableObject.gameObject.SetActive(section.setActive);
	}

	public void TeleportToPivot(int pivot){
		routeIndex = Mathf.Clamp(pivot, 0, route.Length - 1);
		transform.position = route[routeIndex].position;
		if(routeIndex + 1 < route.Length){
			Vector3 to = route[routeIndex + 1].position - route[routeIndex].position;
			to.y = 0;
			if(to.sqrMagnitude > 0.0001f){
				transform.rotation = Quaternion.LookRotation(to);
			}
		}
	}

	/// <summary>
	/// The point that far along the laid tiles' route from the hero (back along it for a negative
	/// distance) and the route's heading there; false when the laid route ends before it, at
	/// whose last pivot the point then stays.
	/// </summary>
	public bool GetRoutePosition(float distance, out Vector3 position, out Quaternion heading){
		Transform[] laid = tileCanvas.GetLaidPivotRoute();
		int step = distance < 0f ? -1 : 1;
		int i = System.Array.IndexOf(laid, route[Mathf.Clamp(routeIndex + 1, 0, route.Length - 1)]) - (step < 0 ? 1 : 0);
		position = transform.position;
		heading = transform.rotation;
		distance = Mathf.Abs(distance);
		for(; i >= 0 && i < laid.Length; i += step){
			Vector3 to = laid[i].position - position;
			float length = to.magnitude;
			Vector3 flat = new Vector3(to.x, 0, to.z);
			if(flat.sqrMagnitude > 0.0001f){
				heading = Quaternion.LookRotation(flat * step);
			}
			if(length >= distance){
				position += to / length * distance;
				return true;
			}
			position = laid[i].position;
			distance -= length;
		}
		return false;
	}

	/// <summary>
	/// Puts the hero back on the route where it stands, at the height of the pivot it left.
	/// </summary>
	public void TeleportToGround(){
		// The intro's end brings the rig back before its first Start has laid out a route.
		if(route == null){
			return;
		}
		Vector3 position = transform.position;
		position.y = route[routeIndex].position.y;
		transform.position = position;
	}

	/// <summary>The new area's tile set, which TileCanvas keeps; the hero needs nothing of it.</summary>
	public void ActivateSection(Transform section){
	}

	public void AddSuddenLoadScreen(){
		Instantiate(suddenLoadScreen.gameObject).SetActive(true);
	}

	public void useTileAmbience(TileAmbience ambience){
		if(tileAmbience != null && tileAmbience != ambience){
			tileAmbience.DisableAmbience();
		}
		tileAmbience = ambience;
	}

	public bool isTurnTileAllowed(){
		return !IsBossBattle() && currentTutorial == null;
	}

	public void ChangeState(MapSectionState state){
		mapState = state;
		if(state == MapSectionState.Platform){
			hudSystem.StartPlatformer();
		}
	}

	public void StartPlatforming(){
		mapState = MapSectionState.Platform;
	}

	// ---- speed ----

	public float GetRunSpeed(){
		float speed = baseRunSpeed * (1f + GetSpawnCountForSpeed() * 0.01f);
		if(runningSpawner != null){
			speed *= runningSpawner.GetLevelSettings().movementSpeed;
		}
		return speed;
	}

	float GetTargetSpeed(){
		float speed = GetRunSpeed();
		if(isSkillUsable(BuffSkills.SpeedUp)){
			speed *= 1.5f;
		}
		switch(mapState){
		case MapSectionState.Standing:
			return 0f;
		case MapSectionState.Walk:
			return speed * 0.3f;
		}
		return speed;
	}

	/// <summary>The run's speed against the base speed: 1 at the start, more as the run goes on.</summary>
	public float GetSpeedValue(){
		return GetRunSpeed() / baseRunSpeed;
	}

	/// <summary>How fast things that travel toward the hero move: with the hero's own speed.</summary>
	public float GetMovementSpeed(){
		return GetSpeedValue();
	}

	public void RemoveMovementSpeed(){
		currentSpeed = 0f;
	}

	public int GetSpawnCount(){
		return spawnCount;
	}

	public float GetSpawnCountForSpeed(){
		int offset = 0;
		MissionMapSpecialDetails special = GetMission().missionMapDetails.special;
		if(special != null){
			offset = special.speedLevelOffset;
		}
		return spawnCount + offset;
	}

	public static float DestroySpawnDistance(){
		return -15f;
	}

	// ---- spawning ----

	/// <summary>
	/// One spawner runs at a time. When it is done the next one is picked: the tutorial's queue in
	/// order (from its quota step on), else the mission's first spawner, then its only-spawners, the
	/// chapter boss (every bossInterval spawns, or every boss-spawner level spawns in a regular
	/// mission) or the spawners open at the current level plus the mission's added ones.
	/// </summary>
	void UpdateSpawner(){
		if(runningSpawner != null && runningSpawner.IsRunning()){
			return;
		}
		runningSpawner = null;
		if(tileCanvas.debugNoSpawn || RunnerEnemySpawner.tileJustEnded || IsBossBattle()){
			return;
		}
		Transform next = PickSpawner();
		if(next == null){
			return;
		}
		runningSpawner = next.GetComponent<RunnerEnemySpawner>();
		spawnCount++;
		runningSpawner.StartSpawning();
	}

	Transform PickSpawner(){
		if(!TutorialObject.tutorialSkip){
			// The tutorial's enemies wait for the step that counts them (its quota): the moves are taught without them.
			if(TutorialSpawnersQueue.current == null || tutorialSpawner >= TutorialSpawnersQueue.current.tutorialQueue.Length
				|| currentTutorial == null || currentTutorial.GetComponent<TutorialQuota>() == null){
				return null;
			}
			return TutorialSpawnersQueue.current.tutorialQueue[tutorialSpawner++];
		}
		MissionMapSpecialDetails special = GetMission().missionMapDetails.special;
		if(special != null){
			if(spawnCount == 0 && special.firstSpawner != null){
				return special.firstSpawner;
			}
			if(special.onlySpawners.Length > 0){
				return special.onlySpawners[Random.Range(0, special.onlySpawners.Length)];
			}
			if(special.bossInterval > 0 && spawnCount > 0 && spawnCount % special.bossInterval == 0 && RunnerEnemySpawnerChapterBoss.current != null){
				return RunnerEnemySpawnerChapterBoss.current.transform;
			}
		}
		RunnerEnemySpawnerChapterBoss boss = RunnerEnemySpawnerChapterBoss.current;
		if(special == null && boss != null && boss.level > 0 && spawnCount > 0 && spawnCount % boss.level == 0){
			return boss.transform;
		}
		int level = GetMission().levelStart + spawnCount + (special != null ? special.spawnStart + special.enemyLevelOffset : 0);
		System.Collections.Generic.List<Transform> open = new System.Collections.Generic.List<Transform>();
		foreach(Transform child in spawners){
			RunnerEnemySpawner spawner = child.GetComponent<RunnerEnemySpawner>();
			if(spawner != null && !(spawner is RunnerEnemySpawnerChapterBoss) && spawner.level <= level){
				open.Add(child);
			}
		}
		if(special != null){
			open.AddRange(special.addSpawners);
		}
		if(open.Count == 0){
			return null;
		}
		return open[Random.Range(0, open.Count)];
	}

	// ---- lanes ----

	public void MoveLeft(){
		MoveToLane(0);
	}

	public void MoveMiddle(){
		MoveToLane(1);
	}

	public void MoveRight(){
		MoveToLane(2);
	}

	void MoveToLane(int newLane){
		if(Time.time < lockXUntil || isDying){
			return;
		}
		newLane = Mathf.Clamp(newLane, 0, 2);
		if(newLane == lane){
			return;
		}
		TutorialAction action = newLane < lane ? TutorialAction.MoveLeft : TutorialAction.MoveRight;
		tiltRotation = (newLane - lane) * 3f;
		lane = newLane;
		hudSystem.HighlightGrid(lane);
		if(currentTutorial != null){
			currentTutorial.Act(action);
		}
	}

	void UpdateLane(){
		Vector3 local = playerModel.transform.localPosition;
		float target = (lane - 1) * laneWidth;
		if(playerModel.costume != null && playerModel.costume.CanInstantLane()){
			local.x = target;
		}else{
			local.x = Mathf.Lerp(local.x, target, Time.deltaTime * 15f);
		}
		playerModel.transform.localPosition = local;
		tiltRotation = Mathf.Lerp(tiltRotation, 0f, Time.deltaTime * 5f);
	}

	int LaneOf(Vector3 local){
		if(BackwardScene()){
			local *= -1f;
		}
		if(local.x > 1f){
			return 2;
		}
		if(local.x < -1f){
			return 0;
		}
		return 1;
	}

	int LaneOf(LanePosition position){
		switch(position){
		case LanePosition.Left:
			return 0;
		case LanePosition.Right:
			return 2;
		case LanePosition.Middle:
			return 1;
		}
		return -1;
	}

	/// <summary>Whether a lane is hit by an attack on that lane position (NoLeft: all but left, All: every lane).</summary>
	bool LaneIn(int laneId, LanePosition position){
		switch(position){
		case LanePosition.All:
			return true;
		case LanePosition.NoLeft:
			return laneId != 0;
		case LanePosition.NoMiddle:
			return laneId != 1;
		case LanePosition.NoRight:
			return laneId != 2;
		case LanePosition.None:
			return false;
		}
		return LaneOf(position) == laneId;
	}

	public Vector3 GetTransformPoint(Vector3 position){
		return playerModel.transform.InverseTransformPoint(position);
	}

	public Vector3 GetTransformPointNotModel(Vector3 position){
		return transform.InverseTransformPoint(position);
	}

	public Vector3 GetLanePosition(int laneId){
		float x = (laneId - 1) * laneWidth;
		if(BackwardScene()){
			x = -x;
		}
		return transform.TransformPoint(new Vector3(x, 0, 0));
	}

	public bool[] GetLaneBool(int laneId){
		bool[] lanes = new bool[3];
		lanes[Mathf.Clamp(laneId, 0, 2)] = true;
		return lanes;
	}

	public bool[] GetLaneBoolInPosition(Vector3 position){
		return GetLaneBool(LaneOf(GetTransformPointNotModel(position)));
	}

	public bool IsSameLane(Vector3 position){
		return LaneOf(GetTransformPointNotModel(position)) == lane;
	}

	public void AlertOnLane(bool[] lanes){
		for(int i = 0; i < lanes.Length; i++){
			if(lanes[i]){
				hudSystem.HighlightAlertGrid(i);
			}
		}
	}

	public void AlertOnLane(int laneId){
		hudSystem.HighlightAlertGrid(laneId);
	}

	public void AlertOnLane(LanePosition position){
		for(int i = 0; i < 3; i++){
			if(LaneIn(i, position)){
				hudSystem.HighlightAlertGrid(i);
			}
		}
	}

	public void AlertOnCurrentLane(float time){
		hudSystem.HighlightAlertGridWithTime(lane, time);
	}

	public bool CheckKillOnLane(LanePosition position){
		return LaneIn(lane, position);
	}

	public void KillOnLane(PlayerDeath death, LanePosition position){
		if(CheckKillOnLane(position)){
			KillMe(death);
		}
	}

	public void GenerateLaneParticle(LanePosition position, GameObject particle){
		for(int i = 0; i < 3; i++){
			if(LaneIn(i, position)){
				GameObject effect = Instantiate(particle, GetLanePosition(i), transform.rotation);
				effect.SetActive(true);
				Destroy(effect, 2f);
			}
		}
	}

	/// <summary>Whether something at that position touches the hero: in the hero's lane and within reach ahead or behind.</summary>
	public bool TouchPlayer(Transform other){
		Vector3 local = GetTransformPoint(other.position);
		return Mathf.Abs(local.x) < laneWidth * 0.5f && Mathf.Abs(local.z) < 3f;
	}

	// ---- input ----

	/// <summary>
	/// A touch is a tap or a swipe. Swipes left and right change lane, up jumps, down slides; the
	/// sensitivity setting sets how far the finger must travel. Taps are read by the screen buttons
	/// (NinjaGuiNewButtons) from the hold time and the swipe and slash flags kept here.
	/// </summary>
	void UpdateInput(){
		if(Input.GetMouseButtonDown(0)){
			touching = true;
			swipeHandled = false;
			touchStart = Input.mousePosition;
			NinjaGuiNewButtons.holdTime = 0f;
			NinjaGuiNewButtons.swiped = false;
			NinjaGuiNewButtons.justSlashed = false;
			swipeSlash = false;
		}
		if(!touching){
			return;
		}
		if(!Input.GetMouseButton(0)){
			touching = false;
			return;
		}
		NinjaGuiNewButtons.holdTime += Time.unscaledDeltaTime;
		Vector2 delta = (Vector2)Input.mousePosition - touchStart;
		float swipeDistance = Screen.width * (GameSettings.GetSensitivity() >= 2 ? 0.08f : 0.15f);
		if(swipeHandled || delta.magnitude < swipeDistance){
			return;
		}
		swipeHandled = true;
		NinjaGuiNewButtons.swiped = true;
		swipeSlash = true;
		bool backward = BackwardScene();
		if(Mathf.Abs(delta.x) > Mathf.Abs(delta.y)){
			bool left = (delta.x < 0) != backward;
			if(tileCanvas.IsCurrentTileTurn()){
				hudSystem.AddSwipeTurn();
			}
			MoveToLane(lane + (left ? -1 : 1));
		}else if(delta.y > 0){
			Jump();
		}else{
			Slide();
		}
	}

	public void Jump(){
		Platform(PlatformState.Jump);
	}

	public void Slide(){
		Platform(PlatformState.Slide);
	}

	/// <summary>
	/// Jumps and slides play the costume's move; its state relays (StateToJump ... StateJumpToNone)
	/// are called here at the move's start and end, as the move's animation events would.
	/// </summary>
	void Platform(PlatformState state){
		PlayerCostume costume = playerModel.costume;
		bool again = platformState == state;
		if(again && !(state == PlatformState.Jump ? costume.CanDoubleJump() : costume.CanDoubleSlide())){
			return;
		}
		if(state == PlatformState.Jump){
			costume.animator.SetTrigger("Jump");
			if(again){
				costume.StateToDoubleJump();
			}else{
				costume.StateToJump();
			}
		}else{
			costume.animator.SetTrigger("Slide");
			if(again){
				costume.StateToDoubleSlide();
			}else{
				costume.StateToSlide();
			}
		}
		hudSystem.AddPlatforming(state == PlatformState.Jump);
		if(currentTutorial != null){
			currentTutorial.Act(state == PlatformState.Jump ? TutorialAction.Jump : TutorialAction.Slide);
		}
		StopCoroutine("EndPlatform");
		StartCoroutine("EndPlatform", again);
	}

	IEnumerator EndPlatform(bool again){
		yield return new WaitForSeconds(0.7f);
		PlayerCostume costume = playerModel.costume;
		if(platformState == PlatformState.Jump){
			if(again){
				costume.StateDoubleJumpToNone();
			}else{
				costume.StateJumpToNone();
			}
		}else{
			if(again){
				costume.StateDoubleSlideToNone();
			}else{
				costume.StateSlideToNone();
			}
		}
		costume.ShowDustSmallLocomotion();
	}

	public void StateToNone(){
		platformState = PlatformState.None;
	}

	public void ShowDustSmallLocomotion(){
		if(AttackDustParticle.current != null){
			AttackDustParticle.current.transform.position = playerModel.transform.position;
			AttackDustParticle.current.gameObject.SetActive(false);
			AttackDustParticle.current.gameObject.SetActive(true);
		}
	}

	// ---- combat ----

	public void SlashButton(){
		Slash(0);
	}

	/// <summary>
	/// Slashes the locked enemy, or else the nearest one ahead in the lane lane-offset away from
	/// the hero's (0: the hero's own lane). The skill picked in the dojo adds to it (All: every
	/// one): HorizontalSlash slashes the enemies in reach in the other lanes too; Counter meets an
	/// enemy that has prepared its attack (without it the tap comes too late for that one);
	/// Shuriken throws at the nearest enemy farther ahead in the lane when none is in reach. The
	/// hit box stays out for a moment, so an enemy that runs into it dies too.
	/// </summary>
	public void Slash(int laneOffset){
		if(isDying){
			return;
		}
		NinjaGuiNewButtons.justSlashed = true;
		StopCoroutine("SlashHitBox");
		StartCoroutine("SlashHitBox");
		if(currentTutorial != null){
			currentTutorial.Act(swipeSlash ? TutorialAction.SwipeSlash : TutorialAction.TapAttack);
		}
		RunnerEnemy target = null;
		RunnerEnemy far = null;
		foreach(RunnerEnemy locked in RunnerEnemy.lockedEnemies){
			if(locked != null && locked.gameObject.activeInHierarchy && !locked.isDying){
				target = locked;
				break;
			}
		}
		if(target == null){
			float nearest = 15f;
			float farAhead = Mathf.Infinity;
			int targetLane = Mathf.Clamp(lane + laneOffset, 0, 2);
			foreach(RunnerEnemy enemy in FindObjectsOfType<RunnerEnemy>()){
				if(enemy.isDying || IsAttackPrepared(enemy) && !HasSkill(CharacterSkill.Counter)){
					continue;
				}
				Vector3 local = GetTransformPointNotModel(enemy.transform.position);
				float ahead = BackwardScene() ? -local.z : local.z;
				bool inLane = LaneOf(local) == targetLane || enemy.enemyIsBoss;
				if(ahead > -2f && ahead < nearest && inLane){
					nearest = ahead;
					target = enemy;
				}else if(ahead > -2f && ahead < 15f && !inLane && HasSkill(CharacterSkill.HorizontalSlash)){
					AnimateSlash(enemy.transform, true);
					enemy.KillMe(false);
				}else if(ahead >= 15f && ahead < farAhead && inLane){
					farAhead = ahead;
					far = enemy;
				}
			}
		}
		if(target == null){
			if(far != null && HasSkill(CharacterSkill.Shuriken)){
				UseShuriken(far.transform);
			}else{
				PlayAnimation("Slash");
			}
			return;
		}
		AnimateSlash(target.transform, true);
		if(IsAttackPrepared(target)){
			StartClashable(target);
		}else{
			target.KillMe(false);
		}
	}

	/// <summary>Whether the skill picked in the dojo (RunnerHero.selectedSkill) gives this one.</summary>
	bool HasSkill(CharacterSkill skill){
		return selectedSkill == CharacterSkill.All || selectedSkill == skill;
	}

	/// <summary>An enemy that has prepared its attack (RunnerEnemy zeroes its prepare distance then): it slashes next.</summary>
	static bool IsAttackPrepared(RunnerEnemy enemy){
		return !enemy.enemyIsBoss && enemy.attackPrepareDistanceCurrent == 0f;
	}

	IEnumerator SlashHitBox(){
		slashHitBox.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.25f);
		slashHitBox.gameObject.SetActive(false);
	}

	public void AnimateSlash(Transform target, bool slash){
		PlayAnimation("Slash");
		slashEffect.SetActive(false);
		slashEffect.transform.position = target.position;
		slashEffect.SetActive(true);
	}

	void PlayAnimation(string trigger){
		if(playerModel.costume != null){
			playerModel.costume.animator.SetTrigger(trigger);
		}
	}

	public void KillEnemyWithAutoSlash(Transform enemy){
		AnimateSlash(enemy, true);
		enemy.GetComponent<RunnerEnemy>().KillMe(false);
	}

	public bool AutoKillPassingEnemies(){
		return isSkillUsable(BuffSkills.RunStep) || isSkillUsable(BuffSkills.SpinAttack);
	}

	/// <summary>Throws a shuriken from the costume's hand at the target.</summary>
	public void UseShuriken(Transform target){
		GameObject shuriken = shurikens.GetSpawn(false);
		if(shuriken == null){
			return;
		}
		shuriken.transform.position = playerModel.costume.shurikenSpawn.position;
		shuriken.GetComponent<Shuriken>().target = target;
		shuriken.SetActive(true);
		hudSystem.UseShuriken();
		if(currentTutorial != null){
			currentTutorial.Act(TutorialAction.Shuriken);
		}
	}

	public void EnemyKilled(int id, bool shuriken, PlayerDeath type){
		hudSystem.AddKill(id, shuriken, type);
	}

	public void BossKilled(int id){
		hudSystem.AddBossKill(id);
	}

	public void AddScore(int points, Vector3 position){
		hudSystem.AddScore(points);
		if(HasTutorial()){
			return;
		}
		ScorePopup popup = Instantiate(scorePopup, position, Quaternion.identity);
		popup.GetComponent<TextMesh>().text = "+" + points;
		popup.gameObject.SetActive(true);
	}

	public void AddBonusScorePopup(int score){
		scoreTextPopup.gameObject.SetActive(false);
		scoreTextPopup.gameObject.SetActive(true);
		scoreTextPopup.text = "+" + score.ToString("n0");
	}

	/// <summary>A kill's feedback: the hero's hit-confirm sound from the enemy, for a slash.</summary>
	public void AddCombo(Transform enemy, Vector3 position, bool shuriken){
		if(!shuriken && playerModel.soundLibrary.hitConfirm.Length > 0){
			PlaySound3DClip(playerModel.soundLibrary.hitConfirm[Random.Range(0, playerModel.soundLibrary.hitConfirm.Length)], enemy);
		}
	}

	public void ActivateHitStun(){
		RemoveMovementSpeed();
		Quake();
	}

	public void ActivateHeavyAttackStun(){
		currentSpeed *= 0.5f;
		HeavyAttackQuake();
	}

	/// <summary>The clashing enemy's slash met the hero's: the enemy is thrown back dying.</summary>
	public void StartClashable(RunnerEnemy enemy){
		HeavyAttackQuake();
		enemy.ActivateClash();
	}

	public bool isInvincible(){
		return Time.time < invincibleUntil;
	}

	public void GiveTemporaryInvincibility(){
		invincibleUntil = Mathf.Max(invincibleUntil, Time.time + 2f);
	}

	public void ExtraInvincibilitySlide(){
		invincibleUntil = Mathf.Max(invincibleUntil, Time.time + 0.3f);
	}

	public bool IsBombScreen(){
		return isSkillUsable(BuffSkills.SlashAll);
	}

	public bool IsBossBattle(){
		return bossBattle;
	}

	public bool IsFogBoss(){
		return bossBattle && RunnerEnemyBoss.current != null && RunnerEnemyBoss.current.bossIsInudoro;
	}

	public void CantAttackBalloon(Transform parent, Vector3 position){
		cantAttackBalloon.parent = parent;
		cantAttackBalloon.position = position;
		cantAttackBalloon.gameObject.SetActive(false);
		cantAttackBalloon.gameObject.SetActive(true);
	}

	public AlertBalloon AlertBalloon(Vector3 position, AlertState state, MovingTrap trap){
		GameObject balloon = alertBalloons.GetSpawn(false);
		if(balloon == null){
			return null;
		}
		balloon.transform.parent = null;
		balloon.transform.position = position;
		AlertBalloon alert = balloon.GetComponent<AlertBalloon>();
		alert.SetState(state, trap);
		balloon.SetActive(true);
		return alert;
	}

	public AlertBalloon AlertBalloon(Vector3 position, AlertState state){
		return AlertBalloon(position, state, null);
	}

	public AlertBalloon AlertBalloon(Vector3 position, PlatformState state){
		return AlertBalloon(position, (AlertState)state, null);
	}

	// ---- effects ----

	void PlayEffect(SpawnableData pool, Vector3 position){
		GameObject effect = pool.GetSpawn(false);
		if(effect == null){
			return;
		}
		effect.transform.position = position;
		effect.SetActive(false);
		effect.SetActive(true);
	}

	public void GenerateKillParticle(Transform target){
		if(AttackSparkParticle.current != null){
			AttackSparkParticle.current.transform.position = target.position;
			AttackSparkParticle.current.gameObject.SetActive(false);
			AttackSparkParticle.current.gameObject.SetActive(true);
		}
	}

	public void SmashEffect(Vector3 position){
		PlayEffect(smashEffects, position);
	}

	public void AnimateSkillParticle(Vector3 position){
		PlayEffect(skillEffects, position);
	}

	public void ImpactObject(Transform target, Vector3 position, bool shadow, bool shuriken){
		PlayEffect(impactEffects, position);
	}

	// ---- buffs and skills ----

	public bool isSkillUsable(BuffSkills skill){
		return currentBuff.skill == skill && currentBuff.useLeft > 0f;
	}

	public bool isSkillUsed(){
		return currentBuff.useLeft > 0f;
	}

	public bool CanUseSkill(){
		return skillCharge >= HudSystem.maxCharge && !isSkillUsed();
	}

	public void AddExtraChargeBar(float multiplier){
		skillCharge = Mathf.Min(skillCharge + multiplier, HudSystem.maxCharge);
	}

	public bool IsBulletTime(){
		return isSkillUsable(BuffSkills.BulletTime);
	}

	/// <summary>Fires the costume's own skill when the charge is full; it runs for the skill's upgraded time.</summary>
	public void ActivateCurrentSkill(){
		if(!CanUseSkill()){
			return;
		}
		skillCharge = 0f;
		BuffSkills skill = playerModel.costume.activeSkill;
		UseBuff(skill, false);
		hudSystem.UseNinpoEffect();
		hudSystem.AddActiveSkillUse();
		if(skill == BuffSkills.BulletTime){
			ResetTimeScale();
		}
		if(currentTutorial != null){
			currentTutorial.Act(TutorialAction.UseSkill);
		}
	}

	void UseBuff(BuffSkills skill, bool isTime){
		currentBuff = new BuffSkill(skill);
		currentBuff.isTime = isTime;
		currentBuff.useLeft = BuffSkill.GetBuffTime(skill, currentBuff.GetBuffLevel());
		selectedCurrentBuff = skill;
	}

	void UpdateBuffTime(){
		if(currentBuff.useLeft <= 0f){
			return;
		}
		currentBuff.useLeft -= Time.unscaledDeltaTime;
		if(currentBuff.useLeft > 0f){
			return;
		}
		currentBuff.useLeft = 0f;
		if(currentBuff.skill == BuffSkills.SpeedUp){
			hudSystem.AddEndSpeedUp();
		}
		if(currentBuff.skill == BuffSkills.BulletTime){
			ResetTimeScale();
		}
	}

	// ---- pickups and traps ----

	/// <summary>
	/// The model's trigger meets pickups and traps: a pickup is collected; a trap kills unless the
	/// hero is in the state it asks for (jumping, sliding), or smashes it while speeding or slashing.
	/// </summary>
	public void TouchObject(Collider other){
		if(isDying){
			return;
		}
		CollectableObject collectable = other.GetComponent<CollectableObject>();
		if(collectable != null){
			hudSystem.AddCollectable(collectable.GetCollectable());
			return;
		}
		CollectableBuffObject buff = other.GetComponent<CollectableBuffObject>();
		if(buff != null){
			buff.GetCollectable();
			UseBuff(buff.buffSkill, true);
			hudSystem.ChangeBuff(buff.buffSkill);
			hudSystem.UseNinpoEffect();
			if(currentTutorial != null){
				currentTutorial.Act(TutorialAction.Buff);
			}
			return;
		}
		PlatformObjectStatic trap = other.GetComponentInParent<PlatformObjectStatic>();
		if(trap == null || !trap.gameObject.activeInHierarchy){
			return;
		}
		if(trap.crate && (isSkillUsable(BuffSkills.SpeedUp) || slashHitBox.gameObject.activeInHierarchy)){
			trap.Smash();
			return;
		}
		if(trap.pitfall && platformState != PlatformState.Jump){
			KillMe(PlayerDeath.Pitfall);
		}else if(trap.platformState == PlatformState.Jump && platformState != PlatformState.Jump){
			KillMe(PlayerDeath.TrapJump);
		}else if(trap.platformState == PlatformState.Slide && platformState != PlatformState.Slide){
			KillMe(PlayerDeath.TrapSlide);
		}else if(trap.IsPillar()){
			KillMe(PlayerDeath.TrapStatic);
		}
	}

	// ---- camera ----

	public Camera GetMainCamera(){
		return mainCamera;
	}

	public void ChangeCamera(CameraState state){
		if(state == cameraState){
			return;
		}
		cameraState = state;
		cameraJustChanged = 3;
	}

	public bool BackwardScene(){
		return cameraState == CameraState.Backward;
	}

	public void AllowCameraRotate(bool allow){
		if(!allow){
			cameraRotateAllowed = false;
		}
	}

	public void QuakeWeak(){
		quake = Mathf.Max(quake, 0.1f);
	}

	public void Quake(){
		Quake(1);
	}

	public void Quake(int strength){
		quake = Mathf.Max(quake, 0.3f * strength);
	}

	public void HeavyAttackQuake(){
		quake = Mathf.Max(quake, 0.8f);
	}

	/// <summary>Puts back the fog of the area that the run is in.</summary>
	public void FogReset(){
		RenderSettings.fogStartDistance = 60f;
		RenderSettings.fogEndDistance = 90f;
		RenderSettings.fogColor = PivotTileSets.currentFogColor;
		PivotTileSets.UpdateCameras();
	}

	// ---- sound ----

	/// <summary>Plays a clip from a free pooled emitter that follows the owner, so it can outlast it.</summary>
	public static void PlaySound(AudioClip clip, Transform owner){
		if(current == null || !GameSettings.GetSound()){
			return;
		}
		foreach(SpotAudioListener listener in current.spotAudioListeners){
			if(listener.usable){
				listener.Assign(0, owner);
				listener.PlayAudio(clip);
				return;
			}
		}
	}

	public void PlaySound3DClip(AudioClip clip, Transform owner){
		PlaySound(clip, owner);
	}

	public void PlayOneShot(AudioClip clip){
		GetComponent<AudioSource>().PlayOneShot(clip);
	}

	public void UnAssignSpotAudioListener(Transform owner){
		foreach(SpotAudioListener listener in spotAudioListeners){
			if(listener.transformOwner == owner){
				listener.UnAssign();
			}
		}
	}

	public static void Vibrate(){
		if(GameSettings.GetVibrate()){
			Handheld.Vibrate();
		}
	}

	// ---- death, revive, end ----

	public void KillMe(PlayerDeath death){
		KillMe(death, null);
	}

	/// <summary>
	/// The hero dies unless invincible, speeding or in god mode: the run stops, the cause is kept
	/// for the next tip, and the revive screen opens after the fall.
	/// </summary>
	public void KillMe(PlayerDeath death, Transform killer){
		if(isDying || godMode || isInvincible() || isSkillUsable(BuffSkills.SpeedUp)){
			return;
		}
		isDying = true;
		TipDatabase.nextTip = death;
		hudSystem.RemoveGrid();
		playerModel.costume.animator.SetBool("Death", true);
		playerModel.costume.DamageBlink();
		Vibrate();
		StartCoroutine(ShowGameOver());
	}

	IEnumerator ShowGameOver(){
		yield return new WaitForSeconds(deathTime);
		gameOverHud.SetActive(true);
	}

	/// <summary>Pays the revive price (0 after a rewarded ad); on success the run goes on.</summary>
	public bool ReviveCharacter(int price){
		if(!hudSystem.UseRevive(price)){
			return false;
		}
		if(AnalyticsSystem.currentGamePlay != null){
			AnalyticsSystem.currentGamePlay.NumberOfRevives++;
		}
		isDying = false;
		gameOverHud.SetActive(false);
		playerModel.costume.animator.SetBool("Death", false);
		platformState = PlatformState.None;
		RunnerEnemy.KillAllEnemies();
		GiveTemporaryInvincibility();
		ResetTimeScale();
		return true;
	}

	public void StartSlotMachine(){
		if(slotMachineFound){
			slotMachine.gameObject.SetActive(true);
			slotMachine.bonusScreen.SetActive(true);
		}else{
			EndGame();
		}
	}

	/// <summary>Opens the end screen; the hero stops for good.</summary>
	public void EndGame(){
		if(endScreenWindowActive){
			return;
		}
		endScreenWindowActive = true;
		Time.timeScale = 1f;
		endScreenWindow.gameObject.SetActive(true);
		hudSystem.StartEndScreen();
		enabled = false;
	}

	public void AnimateGameover(){
		playerModel.costume.animator.SetBool("Death", false);
		playerModel.costume.animator.Play(playerModel.costume.specialEndscreen ? "Special Endscreen" : "Endscreen", 0);
	}

	// ---- tutorial ----

	public bool HasTutorial(){
		return currentTutorial != null;
	}
}
