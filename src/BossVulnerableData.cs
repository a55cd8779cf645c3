using UnityEngine;

/// <summary>
/// A boss Animator state (state on layer) in which the boss is open to attack.
/// </summary>
[System.Serializable]
public class BossVulnerableData
{
	public int layer;
	public string state;
}
