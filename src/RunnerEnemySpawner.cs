using UnityEngine;
using System;


// Waves spawn folder Objects for enemies as specified based on levels
// The spawn objects are based on patterns that have been created using the Unity Animation system
// the spawn object folders can be pre-created and populated by each enemy, to eliminate lag after initital load
[Serializable]
public class SpawnableData
{
	public GameObject spawnObject;
	public int spawnLimit = 3;
	[HideInInspector]
	public GameObject[] useableSpawn;
	
	private bool initialized;
	
	/// <summary>
	/// Builds the pool once; later calls return at once, so spawnLimit changes after the first call
	/// are ignored.
	/// </summary>
	public void Init()
	{
		if (initialized) return;
		
		useableSpawn = new GameObject[spawnLimit];
		// The template is activated so every clone starts active before being switched off.
		spawnObject.SetActive(true);
		for(int i = 0; i < spawnLimit; i++)
		{
			useableSpawn[i] = GameObject.Instantiate(spawnObject);
			useableSpawn[i].SetActive(false);
		}
		initialized = true;
	}
	
	public int NextSpawnable()
	{
		if (!initialized) return -1;
		
		for (int i = 0; i < useableSpawn.Length; i++)
		{
			try
			{
				// Inactive means free; a destroyed pooled object throws MissingReferenceException
				// and is skipped.
				if (!useableSpawn[i].activeSelf)
				{
					return i;
				}
			}catch(MissingReferenceException){}
		}
		return -1;
	}
	
	public bool CanSpawn()
	{
		return NextSpawnable() >= 0;
	}
	
	public GameObject GetSpawn()
	{
		return GetSpawn(true);
	}
	
	public GameObject GetSpawn(bool autoActivate)
	{
		Init();
		
		int nextSpawnable = NextSpawnable();
		// Null when every pooled object is active.
		if (nextSpawnable < 0) return null;
		
		if (autoActivate)
		{
			// Switching off then on makes OnDisable and OnEnable run again, resetting a reused
			// enemy.
			useableSpawn[nextSpawnable].SetActive(false);
			useableSpawn[nextSpawnable].SetActive(true);
		}
		return useableSpawn[nextSpawnable];
	}
}

[Serializable]
public class EnemySpawn
{
	public enum SpawnPosition
	{
		All,
		Left,
		Middle,
		Right,
		NoLeft = 11,
		NoMiddle,
		NoRight
	}
	
	public SpawnableData spawnData;
	
	public int amount;
	[HideInInspector]
	public float spawn;
	public AnimationClip pattern;
	public bool withNext;
	public bool specialEnemy;
	public bool dontSpawnTillDeath;
	
	public float rate;
	public float nextSpawn;
	
	public SpawnPosition position;
	
	public int left;
	public int leftCurrent;
}

/// <summary>
/// One spawner of the run: its waves (EnemySpawn) come out ahead of the hero once the hero picks
/// it, at its level (a spawner is open from its level on). A wave takes spawn folders from its
/// pool, puts them on its lanes facing the hero and plays its pattern on them, amount of them rate
/// seconds apart; a wave withNext starts with the next one, a wave dontSpawnTillDeath waits until
/// no enemy is left. The level's settings say what comes besides the waves (a generic enemy,
/// traps, rows of rubies, a buff) and how fast the hero runs. The spawner is done when its waves
/// are out and no live enemy holds the end back (AllowEnd).
/// </summary>
public class RunnerEnemySpawner : MonoBehaviour
{
	public static bool tileJustEnded = false;
	public static float spawnLag = 0f;
	private static bool allowEnd = true;

	public int level;
	public LevelSettings levelSettings = new LevelSettings();
	public EnemySpawn[] enemySpawn = new EnemySpawn[0];
	public float spawnDistance = 80f;

	private int wave;
	private bool running;
	private float nextSpawn;

	/// <summary>
	/// Every live enemy votes each frame: false while it lives, true once it dies or goes.
	/// </summary>
	public static void AllowEnd(bool allow)
	{
		allowEnd = allow;
	}

	public LevelSettings GetLevelSettings()
	{
		return levelSettings;
	}

	public bool IsRunning()
	{
		return running;
	}

	public void StartSpawning()
	{
		running = true;
		wave = 0;
		nextSpawn = Time.time + spawnLag;
		spawnLag = 0f;
		foreach (EnemySpawn e in enemySpawn)
			e.leftCurrent = e.amount;
		TileCanvas tiles = RunnerHero.current.tileCanvas;
		if (levelSettings.genericEnemies && tiles.genericEnemySpawn.spawnObject != null)
		{
			Place(tiles.genericEnemySpawn.GetSpawn(), UnityEngine.Random.Range(0, 3), spawnDistance);
		}
		Rubies();
		if (levelSettings.buffs && RunnerHero.current.hudSystem.currentScore.distanceCount >= tiles.NextCollectableBuffDistance())
		{
			tiles.RandomizeNextBuffDistance();
			SpawnableData rare = tiles.GetRareCollectable();
			if (rare != null)
				Place(rare.GetSpawn(), UnityEngine.Random.Range(0, 3), spawnDistance * 0.75f);
		}
	}

	private void Update()
	{
		if (!running || RunnerHero.current.isDying)
			return;
		if (wave >= enemySpawn.Length)
		{
			if (allowEnd)
				running = false;
			return;
		}
		if (Time.time < nextSpawn || !OnRoute(spawnDistance, out _, out _))
			return;
		EnemySpawn e = enemySpawn[wave];
		if (e.dontSpawnTillDeath && e.leftCurrent == e.amount && !allowEnd)
			return;
		SpawnWave(e);
		Rubies();
		if (e.withNext && wave + 1 < enemySpawn.Length && enemySpawn[wave + 1].leftCurrent == enemySpawn[wave + 1].amount)
			SpawnWave(enemySpawn[wave + 1]);
		nextSpawn = Time.time + e.rate + spawnLag;
		spawnLag = 0f;
		while (wave < enemySpawn.Length && enemySpawn[wave].leftCurrent <= 0)
		{
			nextSpawn = Time.time + enemySpawn[wave].nextSpawn;
			wave++;
		}
	}

	/// <summary>A row of rubies on a lane, with the spawner's start and with each wave.</summary>
	private void Rubies()
	{
		if (!levelSettings.collectables)
			return;
		int lane = UnityEngine.Random.Range(0, 3);
		for (int i = 0; i < 5; i++)
		{
			GameObject ruby = RunnerHero.current.tileCanvas.GetCollectableSpawn(false).GetSpawn();
			if (ruby != null)
				Place(ruby, lane, spawnDistance * 0.5f + i * 4f);
		}
	}

	private void SpawnWave(EnemySpawn e)
	{
		if (e.leftCurrent <= 0)
			return;
		e.leftCurrent--;
		bool trap = e.spawnData.spawnObject.GetComponentInChildren<RunnerEnemy>(true) == null;
		if (trap && !levelSettings.doodads)
			return;
		for (int lane = 0; lane < 3; lane++)
		{
			if (!OnLane(e.position, lane))
				continue;
			GameObject folder = e.spawnData.GetSpawn();
			if (folder == null)
				return;
			foreach (RunnerEnemy enemy in folder.GetComponentsInChildren<RunnerEnemy>())
				enemy.specialEnemy = e.specialEnemy;
			Place(folder, lane, spawnDistance);
			if (e.pattern != null)
			{
				Animation patternAnimation = folder.GetComponent<Animation>();
				if (patternAnimation.GetClip(e.pattern.name) == null)
					patternAnimation.AddClip(e.pattern, e.pattern.name);
				patternAnimation.Play(e.pattern.name);
			}
		}
	}

	private static bool OnLane(EnemySpawn.SpawnPosition position, int lane)
	{
		switch (position)
		{
			case EnemySpawn.SpawnPosition.Left: return lane == 0;
			case EnemySpawn.SpawnPosition.Middle: return lane == 1;
			case EnemySpawn.SpawnPosition.Right: return lane == 2;
			case EnemySpawn.SpawnPosition.NoLeft: return lane != 0;
			case EnemySpawn.SpawnPosition.NoMiddle: return lane != 1;
			case EnemySpawn.SpawnPosition.NoRight: return lane != 2;
		}
		return true;
	}

	/// <summary>
	/// The point that far ahead of the hero on the route (behind it in a backward scene); false
	/// while the tiles are not laid that far, and a wave waits for them.
	/// </summary>
	private static bool OnRoute(float ahead, out Vector3 point, out Quaternion heading)
	{
		return RunnerHero.current.GetRoutePosition(RunnerHero.current.BackwardScene() ? -ahead : ahead, out point, out heading);
	}

	/// <summary>Puts a spawned object on a lane of the route ahead of the hero (as far as the tiles are laid), turned to face the hero.</summary>
	private static void Place(GameObject spawned, int lane, float ahead)
	{
		if (spawned == null)
			return;
		Vector3 point;
		Quaternion heading;
		OnRoute(ahead, out point, out heading);
		spawned.transform.position = point + heading * new Vector3((lane - 1) * RunnerHero.laneWidth, 0f, 0f);
		spawned.transform.rotation = heading * Quaternion.Euler(0f, 180f, 0f);
		spawned.SetActive(true);
	}
}
