using UnityEngine;

/// <summary>
/// A warning balloon that RunnerHero.AlertBalloon hands out from a pool, over a trap, a pitfall or
/// an enemy, showing the icon of its AlertState. A balloon given an enemy belongs to it: the enemy
/// carries it and puts it away. Any other balloon puts itself away once its trap is put away, the
/// hero has passed it, or the scene runs backward, as the hazards it marks do.
/// </summary>
public class AlertBalloon : MonoBehaviour
{
	[System.Serializable]
	public class StateIcon
	{
		public AlertState state;
		public GameObject icon;
	}

	public StateIcon[] icons;

	private MovingTrap trap;
	private RunnerEnemy enemy;
	private RunnerEnemyBoss enemyBoss;

	/// <summary>
	/// Starts a new warning: shows the icon of state only, for the given trap (or none), with no
	/// enemy until SetEnemy.
	/// </summary>
	public void SetState(AlertState state, MovingTrap trap)
	{
		foreach (StateIcon stateIcon in icons)
			stateIcon.icon.SetActive(stateIcon.state == state);
		this.trap = trap;
		enemy = null;
		enemyBoss = null;
	}

	public void SetEnemy(RunnerEnemy enemy, RunnerEnemyBoss enemyBoss)
	{
		this.enemy = enemy;
		this.enemyBoss = enemyBoss;
	}

	/// <summary>
	/// The enemy's run at the hero is over; the balloon no longer belongs to it.
	/// </summary>
	public void SlowDownEnded()
	{
		enemy = null;
		enemyBoss = null;
	}

	private void Update()
	{
		if (enemy != null || enemyBoss != null)
			return;
		if ((trap != null && !trap.gameObject.activeInHierarchy)
			|| RunnerHero.current.BackwardScene()
			|| RunnerHero.current.GetTransformPoint(transform.position).z < RunnerHero.DestroySpawnDistance())
			gameObject.SetActive(false);
	}
}
