/*
 * Spawner subclass whose constructor records the latest constructed instance in a static field.
 */
using UnityEngine;

public class RunnerEnemySpawnerChapterBoss : RunnerEnemySpawner
{
	public static RunnerEnemySpawnerChapterBoss current;

	public RunnerEnemySpawnerChapterBoss()
	{
		current = this;
	}
	
}
