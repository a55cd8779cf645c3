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
			useableSpawn[i] = GameObject.Instantiate(spawnObject) as GameObject;
			useableSpawn[i].SetActive(false);
		}
		initialized = true;
	}
	
	public int NextSpawnable()
	{
		if (!initialized) return -1;
		
		for (int i = 0; i < spawnLimit; i++)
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
