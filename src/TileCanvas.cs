/*
 * Lays out an endless run path from tile sets in a window of three tiles: slot 1 gives the current
 * route, slot 0 is the tile before it and slot 2 the one after. GetCurrentPivotRoute drives it.
 * Its first call runs StartLoop, and later calls run AddLoop, which picks a tile index, shifts the
 * window, then turns and moves the new tile so its pivots join its neighbour's. NextTileSet
 * switches sets when a sequential set runs out or EndLoop ends a looping one, but waits while
 * PreloadNextTileSet's additive scene load runs. Two distance counters pace collectable spawns.
 */
using UnityEngine;
using System.Collections;

public class TileCanvas : MonoBehaviour {
	
	public bool debugNoSpawn = false;
	public SpawnableData genericEnemySpawn;
	public SpawnableData[] genericCollectableSpawn;

	public SpawnableData[] rareCollectableSpawn;

	public PivotTileSets[] tileSet;
	private bool[] tileSetAsyncScenesLoaded;
	private bool[] tileSetAsyncScenesLoading;
	public bool randomTileSet = false;

	public static int ForceMap = -1;
	[HideInInspector]
	public int loopCounts = 0;

	private bool isLoop = false;
	private bool loopEnded = false;
	private bool isRandom = false;

	private float nextCollectableBuff;
	private float nextCollectableSakura;
	public bool debugSpawnLots = false;
	private bool generateTransitionTile = false;
	public static bool JustChangedTileSet = false;


	public SpawnableData GetCollectableSpawn(bool enemyloot){
		return GetCollectableSpawn(enemyloot, true);
	}

	/// <summary>
	/// Index 0 is the default. When the tutorial is skipped and this is not enemy loot, each call
	/// counts nextCollectableSakura down by one. Once it drops below zero (0.5 becomes -0.5), the
	/// counter is pushed forward and index 1 is chosen. A choice that cannot spawn falls back to
	/// index 0.
	/// </summary>
	public SpawnableData GetCollectableSpawn(bool enemyloot, bool spawnRare){
		SpawnableData spawn = genericCollectableSpawn[0];
		if(TutorialObject.tutorialSkip && !enemyloot){
			nextCollectableSakura--;
			if(nextCollectableSakura < 0){
				RandomizeNextSakuraDistance();
				spawn = genericCollectableSpawn[1];	
			}
		}
		if (!spawn.CanSpawn()) {
			spawn = genericCollectableSpawn[0];
		}
		return spawn;
	}

	public int debugBuff = -1;
	public float NextCollectableBuffDistance(){
		return nextCollectableBuff;
	}

	/// <summary>
	/// Adds to an accumulated target rather than setting a gap. A speed value of 1 keeps 30 to 39,
	/// while 0.9 gives a factor of 1 + 0.1 * -3 = 0.7, so 21 to 27.3. A costume allowing more buffs
	/// cuts it by a further 10%.
	/// </summary>
	public void RandomizeNextBuffDistance(){
		float distance = (30 + Random.Range(0, 10)) * (1 + ((1f - RunnerHero.current.GetSpeedValue()) * -3));
		if(RunnerHero.current.playerModel.costume != null){
			if(RunnerHero.current.playerModel.costume.CanMoreBuff()){
				distance *= .9f;
			}
		}
		nextCollectableBuff += distance;

	}

	/// <summary>
	/// Adds (120 to 159) divided by the speed value: speed 2 gives 60 to 79.5.
	/// </summary>
	public void RandomizeNextSakuraDistance(){
		float distance = (120 + Random.Range(0, 40)) * (1/RunnerHero.current.GetSpeedValue());
		nextCollectableSakura += distance;

	}



	public SpawnableData GetRareCollectable(){
		return GetRareCollectable(-1);
	}

	private bool firstGenerate = true;
	public bool IsFirstGenerate(){
		if(firstGenerate){
			firstGenerate = false;
			return true;
		}
		return false;
	}

	public int currentTileSet = -1;
	public bool HasNextTileSet(){
		// With three sets and currentTileSet 2 this is false: the last set has no next one.
		return (tileSet.Length > currentTileSet + 1);
	}

	/// <summary>
	/// Returns null while the speed-up skill is usable or if any rare entry cannot spawn. Otherwise
	/// it picks a uniform random index, replaced by forceCollectable when that is 0 or more; a
	/// forced index is used as given.
	/// </summary>
	public SpawnableData GetRareCollectable(int forceCollectable){
		if(RunnerHero.current.isSkillUsable(BuffSkills.SpeedUp)){ //Cant get rare if your ability is max and speed up
			return null;
		}
		for(int i = 0; i < rareCollectableSpawn.Length; i++){
			if(!rareCollectableSpawn[i].CanSpawn()){
				return null;
			}
		}

		int id = Random.Range (0, rareCollectableSpawn.Length);

		if(forceCollectable >= 0){
			id = forceCollectable;
		}

		return rareCollectableSpawn[id];
	}

	/// <summary>
	/// Starts loading the next set, asks the next AddLoop for a transition tile and sets loopEnded,
	/// which switches sets once nextTileIsLoading is false.
	/// </summary>
	public void EndLoop(){
		PreloadNextTileSet();
		RunnerEnemySpawner.tileJustEnded = true;
		generateTransitionTile = true;
		loopEnded = true;
	}

	/// <summary>
	/// A turn tile is one not allowed on the rear or with non-zero rotationY; an empty slot ends
	/// the check as false.
	/// </summary>
	public bool IsCurrentAndNextTileTurn(){
		if(currentLoop[1] == null){
			return false;
		}
		if(currentLoop[1].allowedOnRear == false || currentLoop[1].rotationY != 0){
			return true;
		}
		if(currentLoop[2] == null){
			return false;
		}
		if(currentLoop[2].allowedOnRear == false || currentLoop[2].rotationY != 0){
			return true;
		}
		return false;
	}

	public bool IsCurrentTileTurn(){
		if(currentLoop[1] == null){
			return false;
		}
		if(currentLoop[1].allowedOnRear == false || currentLoop[1].rotationY != 0){
			return true;
		}
		return false;
	}
	public bool IsLastTileTurn(){
		if(currentLoop[0] == null){
			return false;
		}
		if(currentLoop[0].allowedOnRear == false || currentLoop[0].rotationY != 0){
			return true;
		}
		return false;
	}
	public bool endReached = false;

	TileLoop[] currentLoop = new TileLoop[3];
	/// <summary>
	/// Each slot's index into GetGameTiles(), checked by IsUsed. Ids start at -1, and ReverseAllId
	/// negates them on a set change, so stale ids never block the new set's tiles.
	/// </summary>
	int[] currentLoopId = new int[3];
	public Vector3 jumpPosition = Vector3.zero;
	public Vector3 jumpRotation = Vector3.zero;
	private Quaternion routeRotation = Quaternion.identity;

	public bool HasNext(){
		if(HasNextTileSet()){
			return true;
		}
		return (GetGameTiles().Length >= this.loopCounts + 1);
	}

	public int GetCurrentTileSet(){
		if(currentTileSet >= tileSet.Length){
			currentTileSet = tileSet.Length - 1;
		}
		if(currentTileSet < 0){
			currentTileSet = 0;
		}
		return currentTileSet;
	}
	public static int currentTileLoad = -1;
	public IEnumerator ActivateTileDelayed(int loopNumber){
		yield return new WaitForEndOfFrame();
		currentLoop[loopNumber].gameObject.SetActive(false);
		yield return new WaitForEndOfFrame();
		currentLoop[loopNumber].gameObject.SetActive(true);
		
	}
	/// <summary>
	/// Skips a set already registered; otherwise it scans active PivotTileSets for a sceneId modulo
	/// 3 equal to the index, the same modulo Awake uses. AddTile clears currentTileLoad after the
	/// first match, so only that one is stored. With no match, the slot stays empty and unflagged.
	/// </summary>
	public void LoadTile(int id){

		if(tileSetAsyncScenesLoaded[id]){
			return;
		}

		currentTileLoad = id;

		PivotTileSets[] tiles = GameObject.FindObjectsOfType(typeof(PivotTileSets)) as PivotTileSets[];
		foreach(PivotTileSets tile in tiles){
			if((tile.sceneId % 3) == id){
				AddTile(tile);
				tileSetAsyncScenesLoaded[id] = true;
			}
		}
	}

	public void AddTile(PivotTileSets newTileSet){
		if(currentTileLoad < 0){
			return;
		}
		tileSet[currentTileLoad] = newTileSet;
		currentTileLoad = -1;
	}

	/// <summary>
	/// Registers a set lazily when its slot is empty, which is how a set loaded by
	/// AdditiveLoadNextTile gets stored.
	/// </summary>
	public PivotTileSets GetTileSet(){
		int id = GetCurrentTileSet();
		if(tileSet[id] == null){
			LoadTile(id);
		}
		return tileSet[GetCurrentTileSet()];
	}
	public GameTile[] GetGameTiles(){
		return tileSet[GetCurrentTileSet()].gameTile;
	}

	/// <summary>
	/// Maps each n of 0 or more to -n - 1 (0 to -1, 3 to -4) and leaves negatives alone, so no old
	/// id matches a valid index.
	/// </summary>
	private void ReverseAllId(){
		for(int i = 0; i < currentLoopId.Length; i++){
			if(currentLoopId[i] >= 0){
				currentLoopId[i]*=-1;
				currentLoopId[i]--;
			}
		}
	}


	private bool nextTileIsLoading = false;

	/// <summary>
	/// Wraps to the first set: with three sets and currentTileSet 2, it loads set 0. Flagging the
	/// set before the coroutine starts keeps repeated EndLoop calls from loading it twice.
	/// </summary>
	public void PreloadNextTileSet(){
		int setid = (currentTileSet + 1);
		setid = setid % tileSet.Length;
		if(setid >= tileSet.Length){
			setid = tileSet.Length - 1;
		}
		if(setid < 0){
			setid = 0;
		}
		
		if(tileSetAsyncScenesLoaded[setid]){
			return;
		}
		if(tileSetAsyncScenesLoading[setid]){
			return;
		}

		tileSetAsyncScenesLoading [setid] = true;
		StartCoroutine(AdditiveLoadNextTile(setid));
	}
	/// <summary>
	/// Polls isDone each frame, then releases the load screen and clears nextTileIsLoading;
	/// GetTileSet registers the set later.
	/// </summary>
	IEnumerator AdditiveLoadNextTile(int loadScene){
		nextTileIsLoading = true;
		RunnerHero.current.AddSuddenLoadScreen();
		yield return null;
		Application.backgroundLoadingPriority = ThreadPriority.High;
		AsyncOperation async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(AdditiveLoadSystem.GetAreaWithChapter(loadScene), UnityEngine.SceneManagement.LoadSceneMode.Additive);
		while (!async.isDone){
			yield return null;
		}
		SuddenLoadScreen.finishedLoading = true;
		nextTileIsLoading = false;
		yield return async;
	}

	/// <summary>
	/// Random mode draws 0 to Length - 1, shifts it to 1 to Length, bumps a repeat of the current
	/// set once more and wraps Length to 0. With three sets and current set 2, a draw of 1 goes to
	/// 2, then 3, then 0.
	/// </summary>
	public bool NextTileSet(){
		if(randomTileSet){
			int random = Random.Range(0, tileSet.Length);
			random++;

			if(random == currentTileSet){
				random++;
			}
			currentTileSet = random;
		}
		else{
			currentTileSet++;
		}

		if(currentTileSet < 0){
			currentTileSet = 0;
		}

		if(currentTileSet >= tileSet.Length){
			currentTileSet = 0;
		}

		if(ForceMap >=0){
			currentTileSet = ForceMap;

		}

		ForceMap = -1;
		ReverseAllId();
		loopCounts = 0;
		isLoop = false;
		loopEnded = false;
		isRandom = false;

		// If a map name is already shown, GetUsableId shows the new one on its next call.
		if(!RunnerHero.current.hudSystem.hasMapName){
			RunnerHero.current.hudSystem.SetTileName(GetTileSet());
		}
		else{
			JustChangedTileSet = true;
		}

		GetTileSet().tileAmbience.UseAmbience();
		RunnerHero.current.ActivateSection(GetTileSet().transform);
		if(GetTileSet().IsLoop()){
			isLoop = true;
			loopEnded = false;
			isRandom = true;
		}

		return true;
	}
	Transform[] FusePivot(int start, int end){
		int amount = 0;
		for(int i = start; i <= end; i++){
			amount += currentLoop[i].tilePivot.pivots.Count;
		}
		Transform[] transformPath = new Transform[amount];
		
		int pathIndex = 0;
		for(int i = start; i <= end; i++){
			for(int j = 0; j < currentLoop[i].tilePivot.pivots.Count; j++){
				transformPath[pathIndex] = currentLoop[i].tilePivot.pivots[j];
				pathIndex++;
			}
		}
		return transformPath;
	}

	public Transform[] GetCurrentPivotRouteTutorialStart(){
		return FusePivot (0, 1);
	}

	/// <summary>The pivots of the three laid tiles in order, the hero's route among them.</summary>
	public Transform[] GetLaidPivotRoute(){
		return FusePivot (0, 2);
	}

	/// <summary>
	/// The first call builds the window; each later call adds a tile and returns the new slot 1. In
	/// the last set, a sequential set out of tiles, or loopEnded with no load running, sets
	/// endReached and returns slots 1 and 2 joined, covering the final tile.
	/// </summary>
	public Transform[] GetCurrentPivotRoute(){
		if(loopCounts == 0){
			StartLoop();
			return currentLoop[1].tilePivot.pivots.ToArray ();
		}
		else{
			AddLoop();

			if(currentTileSet + 1 >= tileSet.Length){
				if(!isLoop && (loopCounts >= GetGameTiles().Length)){
					endReached = true;
					return FusePivot(1, 2);
				}
				else if(loopEnded && !nextTileIsLoading){
					endReached = true;
					return FusePivot(1, 2);
				}
			}

			return currentLoop[1].tilePivot.pivots.ToArray ();
		}
	}

	public void EndCurrentTile(){
		EndLoop ();
	}

	void Update(){
		if(RunnerHero.DebugMode && Input.GetKeyDown(KeyCode.F4)){
			EndCurrentTile ();
		}
	}

	bool IsUsed(int id){
		return (currentLoopId[0] == id || currentLoopId[1] == id || currentLoopId[2] == id);
	}
	private bool queueTurnTile = false;
	/// <summary>
	/// During the drift tutorial it moves Drift to DriftEnd and queues a turn tile, and it queues
	/// one again on every call while DriftEnd lasts. A pending switch returns 0, the new set's
	/// first tile. Sequential sets return loopCounts modulo the tile count; looping sets draw at
	/// random among tiles passing the filters below.
	/// </summary>
	int GetUsableId (){


		if(RunnerHero.current.currentTutorial != null){
			if(RunnerHero.current.currentTutorial.tutorialAction == TutorialAction.Drift
				|| RunnerHero.current.currentTutorial.tutorialAction == TutorialAction.DriftEnd){

				if(RunnerHero.current.currentTutorial.tutorialAction == TutorialAction.Drift){
					RunnerHero.current.currentTutorial.tutorialAction = TutorialAction.DriftEnd;
				}

				tileSet[currentTileSet].RemoveTutorialIntroHackFix();

				QueueTurnTile();
			}
		}


		if(JustChangedTileSet){
			JustChangedTileSet = false;
			RunnerHero.current.hudSystem.SetTileName(GetTileSet());
		}

		if(loopEnded && !nextTileIsLoading){
			NextTileSet();
			return 0;
		}

		if(!isRandom){
			if(!isLoop){
				if(loopCounts >= GetGameTiles().Length){
					NextTileSet();
					return 0;
				}
			}
			else if(loopEnded && !nextTileIsLoading){
				NextTileSet();
				return 0;
			}
			return loopCounts % GetGameTiles().Length;
		}

		int[] candidates = new int[GetGameTiles().Length];
		
		int candidateCount = 0;

		GameTile[] gameTiles = GetGameTiles();
		for(int i = 0; i < candidates.Length; i++){

			if(gameTiles[i].tileType == GameTile.TileType.TutorialIntro){ //Never Spawn this
				continue;
			}
			if(gameTiles[i].tileType == GameTile.TileType.DebugNever){ //Never Spawn this
				continue;
			}

			if((RunnerHero.current.IsBossBattle() || RunnerHero.current.BackwardScene()) && (gameTiles[i].tile.allowedOnRear == false || gameTiles[i].tile.rotationY != 0)){ //REVERSE{
				continue;
			}

			// Queued mode keeps only tiles with non-zero rotationY and skips the normal filters,
			// but the last index is exempt. If that last tile is straight and nothing has passed,
			// i = -1 restarts the scan at 0 with the queue cleared.
			if(queueTurnTile){
				if(i == candidates.Length - 1){
					if(gameTiles[i].tile.rotationY == 0 && candidateCount == 0){
						i = -1;
						queueTurnTile = false;
						continue;
					}
				} 
				else if(gameTiles[i].tile.rotationY == 0){
					continue;
				}		

			}
			else{
				if(gameTiles[i].tileType == GameTile.TileType.Transition){ //Never Spawn this
					continue;
				}
				if(loopCounts <= 2 && (gameTiles[i].tile.allowedOnRear == false || gameTiles[i].tile.rotationY != 0)){ //REVERSE{
					continue;
				}
				if (!RunnerHero.current.isTurnTileAllowed() && (gameTiles[i].tile.allowedOnRear == false || gameTiles[i].tile.rotationY != 0)){ //REVERSE{
					continue;
				}
				// This is -1 only for loopCounts 0 with firstGenerate still true, the one AddLoop
				// call that comes before the first tile; NeverZero and AlwaysFirst are excluded
				// there.
				if(loopCounts - (firstGenerate?1:0) == -1){
					if(gameTiles[i].tileType == GameTile.TileType.NeverZero){ //Never Spawn this
						continue;
					}
					if(gameTiles[i].tileType == GameTile.TileType.AlwaysFirst){ //Never Spawn this
						continue;
					}
				}
			}
			
			if(IsUsed (i)){
				continue;
			}
			candidates[candidateCount] = i;
			candidateCount++;
			
			
		}
		if(queueTurnTile){
			queueTurnTile = false;
		}
		Random.seed+=25;
		// If no candidate passed, candidateCount is 0 and this returns candidates[0], which is index 0.
		return candidates[Random.Range(0, candidateCount)];
		
	}

	public void QueueTurnTile(){
		queueTurnTile = true;
	}

	/// <summary>
	/// Picks TutorialIntro while the tutorial runs and AlwaysFirst when it is skipped; with
	/// neither, GetUsableId decides.
	/// </summary>
	int GetFirstId(){
		GameTile[] gameTiles = GetGameTiles();
		for(int i = 0; i < gameTiles.Length; i++){
			if(!TutorialObject.tutorialSkip){
				if(gameTiles[i].tileType == GameTile.TileType.TutorialIntro){
					return i;
				}
			}
			else{
				if(gameTiles[i].tileType == GameTile.TileType.AlwaysFirst){
					return i;
				}
			}
		}
		return GetUsableId();
	}

	int GetTransitionId(){
		GameTile[] gameTiles = GetGameTiles();
		for(int i = 0; i < gameTiles.Length; i++){
			if(gameTiles[i].tileType == GameTile.TileType.Transition){
				return i;
			}
		}
		return GetUsableId();
	}

	public float GetRotationY(){
		return currentLoop[1].rotationY;
	}

	/// <summary>
	/// The slot takes the set's own tile object, not a copy. Each use resets it unflipped through
	/// absolute rotationY and scale x and z. FlipX tiles are then mirrored on a 50% draw, or on
	/// left Control in debug mode, negating scale x and rotationY (90 becomes -90) so the turn
	/// reverses too.
	/// </summary>
	void ForceChangeTile(int loopNumber, int id){
		if(currentLoop[loopNumber]){
			currentLoop[loopNumber].gameObject.SetActive(false);
		}

		GameTile selectionTile = GetGameTiles()[id];
		currentLoop[loopNumber] = selectionTile.tile;
		if(selectionTile.tileType == GameTile.TileType.TutorialIntro){
			currentLoop[0].gameObject.SetActive(false); //HACK IF TUTORIAL INTRO CLOSE THE CLOSE TUTORIAL TO HIDE
		}


		Random.seed++;

		Vector3 newScale = currentLoop[loopNumber].transform.localScale;
		currentLoop[loopNumber].rotationY = Mathf.Abs(currentLoop[loopNumber].rotationY);
		newScale.x = Mathf.Abs(newScale.x);
		newScale.z = Mathf.Abs(newScale.z);

		if((Random.Range(0, 2) == 0 || (RunnerHero.DebugMode && Input.GetKeyDown(KeyCode.LeftControl))) ){
			if(GetGameTiles()[id].tile.flipType == TileLoop.FlipType.FlipX){
				currentLoop[loopNumber].rotationY *= -1;
				newScale.x *= -1;
			}
		}
		currentLoop[loopNumber].transform.localScale = newScale;
		currentLoop[loopNumber].gameObject.SetActive(true);

		currentLoopId[loopNumber] = id;
	}

	public void StartLoop(){
		NextTileSet();
		AddLoop();
		AddLoop();
		AddLoop();
		TeleportToNegative();
	}
	public void TeleportToNegative(){
		for(int i = 0; i < 3; i++){
			currentLoop[i].transform.Translate(Vector3.forward * -100f);
		}
	}
	/// <summary>
	/// When loopCounts minus the firstGenerate offset is 0, the first tile is taken. A requested
	/// transition switches sets first if the loop ended, so the transition tile comes from the new
	/// set and loopEnded is already clear for GetUsableId. Slots fill 0 to 2, then PushLoop frees
	/// slot 2 each time.
	/// </summary>
	bool AddLoop(){
		if(endReached){
			return false;
		}

		int id;
		if(loopCounts - (firstGenerate?1:0) == 0){
			id = GetFirstId ();

		}
		else if(generateTransitionTile && !nextTileIsLoading){
			RunnerEnemySpawner.tileJustEnded = true;
			generateTransitionTile = false;
			if(loopEnded){
				if(!nextTileIsLoading){
					NextTileSet();
				}
			}
			id = GetTransitionId ();
		}
		else{
			RunnerEnemySpawner.tileJustEnded = false;
			id = GetUsableId ();
		}

		if (addTo > 2) {
			addTo = 2;
			PushLoop();
		}

		ForceChangeTile(addTo, id);

		loopCounts++;
		addTo++;



		UpdateLoopPlacement();

		return true;
	}

	/// <summary>
	/// Accumulated yaw: a slot 0 with rotationY 90 turns the next tile to -90.
	/// </summary>
	float currentRotation = 0;

	/// <summary>
	/// Reads addTo after AddLoop's increment. At 1, the first tile sits at the origin. At 2, slot 1
	/// is turned and slot 0 is moved so its last pivot meets slot 1's first. At 3, reached by every
	/// later call, slot 2 is turned and moved so its first pivot meets slot 1's last.
	/// </summary>
	void UpdateLoopPlacement(){
		if(addTo == 1){
			currentLoop[0].transform.position = new Vector3(0, 0, 0);
			currentRotation = 0;
		}

		else{

			///ROTATION
			if(addTo == 3){
				currentRotation -= currentLoop[1].rotationY;
				Quaternion newRotation = Quaternion.Euler(0, currentRotation, 0);
				currentLoop[2].transform.localRotation = newRotation;

				//POSITION
				ConnectTiles(2, 1, false);
			}
			else{
				currentRotation -= currentLoop[0].rotationY;
				Quaternion newRotation = Quaternion.Euler(0, currentRotation, 0);
				currentLoop[1].transform.localRotation = newRotation;
				ConnectTiles(0, 1, true);
			}

		}
	}

	/// <summary>
	/// Moves only the position, in world space, so the rotation must already be set, since it
	/// decides where the pivot sits.
	/// </summary>
	void ConnectTiles(int moveId, int toId, bool clipEndToStart){
		int fromPath = 0;
		int toPath = 0;

		if(clipEndToStart){
			fromPath = currentLoop[moveId].tilePivot.pivots.Count - 1;
		}else{
			toPath = currentLoop[toId].tilePivot.pivots.Count - 1;
		}
		Transform movePivot = currentLoop[moveId].tilePivot.pivots[fromPath];
		Transform toPivot = currentLoop[toId].tilePivot.pivots[toPath];
		Debug.DrawLine(movePivot.position, toPivot.position, Color.red);

		//MAIN
		currentLoop[moveId].transform.Translate(toPivot.position - movePivot.position, Space.World);
	}

	int addTo = 0;
	void PushLoop(){
		currentLoop[0].gameObject.SetActive(false);

		for(int i = 0; i <= 1; i++){
			currentLoop[i] = currentLoop[i+1];
			currentLoopId[i] = currentLoopId[i + 1];
		}
		currentLoop[2] = null;
		currentLoopId[2] = 0;
	}

	void Start(){

	}

	/// <summary>
	/// Needs RunnerHero.current. (area + 2) % 3 makes NextTileSet's step land on the area: area 1
	/// gives 0, then 1; with three sets, area 0 gives 2, then 3, which wraps to 0.
	/// </summary>
	void Awake(){
		tileSetAsyncScenesLoaded = new bool[tileSet.Length];
		tileSetAsyncScenesLoading = new bool[tileSet.Length];
		RandomizeNextSakuraDistance();
		RandomizeNextBuffDistance();
		currentTileSet = Random.Range (0, tileSet.Length);
		currentTileSet = RunnerHero.current.GetMission().GetAreaNumber();

		currentTileSet = (currentTileSet + 2) % 3;
		genericEnemySpawn.Init();
		foreach(SpawnableData s in genericCollectableSpawn){
			s.Init();
		}
		foreach(SpawnableData s in rareCollectableSpawn){
			s.Init();
		}
		JustChangedTileSet = false;

		//Story MOde = Always on first tile
		if(RunnerHero.StoryMode){
			TileCanvas.ForceMap = 0;
		}

		//Tutorial = always on first tile
		if(!TutorialObject.tutorialSkip){
			TileCanvas.ForceMap = 0;
		}


		LoadTile((currentTileSet + 1) % 3);

		currentLoopId[0] = -1;
		currentLoopId[1] = -1;
		currentLoopId[2] = -1;
	}
}

public class TileLoop : MonoBehaviour {

	public enum FlipType{
		FlipX,
		FlipY,
		FlipXY,
		NoFlip
	}
	
	public PivotContainer tilePivot;
	
	/// <summary>
	/// Degrees subtracted from the accumulated yaw for the next tile; a non-zero value marks a turn
	/// tile.
	/// </summary>
	public float rotationY;
	
	public FlipType flipType = FlipType.FlipX;
	public bool allowedOnRear = true;

}

public class TileLoopIntro : TileLoop {
	public static TileLoopIntro current;
	public TileLoopIntro(){
		current = this;
	}
}
