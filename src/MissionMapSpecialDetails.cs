/*
 * Inspector settings that give a mission special rules: spawn start, speed, doodad and enemy level
 * offsets, a forced costume, trap and boss values, description text and spawner transforms.
 */
using UnityEngine;

public class MissionMapSpecialDetails : MonoBehaviour 
{
	public int spawnStart;
	public int speedLevelOffset;
	public int doodadLevelOffset;
	public int enemyLevelOffset;
	public bool hasSpecialEnemyAlready;
	public PlayerCostume forcedCharacter;
	public int multiplySpawnTraps = -1;
	public int bossInterval = -1;

	public string description = "Special Mission";
	public bool notSpecialMission; // For learn

	public Transform firstSpawner;
	public Transform[] addSpawners;
	public Transform[] onlySpawners;
}
