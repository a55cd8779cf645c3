using UnityEngine;

/// <summary>
/// A boss attack: while the boss Animator plays state on layer, the attack warns or hits laneAttack.
/// </summary>
[System.Serializable]
public class BossAttackData
{
	public int layer;
	public string state;
	public LanePosition laneAttack;
}
