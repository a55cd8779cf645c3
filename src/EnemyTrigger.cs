using UnityEngine;

/// <summary>
/// A trigger (tagged "EnemyTrigger") in front of an obstacle. An enemy running into it jumps,
/// slides, stops or smashes, depending on the obstacle it points to.
/// </summary>
public class EnemyTrigger : MonoBehaviour
{
	/// <summary>
	/// Fires only in backward scenes; other triggers fire only in forward scenes.
	/// </summary>
	public bool backwardOnly;

	/// <summary>
	/// With no platform object, the enemy stops here instead of jumping.
	/// </summary>
	public bool enemyStand;

	public MovingTrap movingTrap;
	public PlatformObjectStatic platformObjectStatic;
}
