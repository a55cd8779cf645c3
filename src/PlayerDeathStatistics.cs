/*
 * Serializable pair of a PlayerDeath type and a float record, optionally reset each session.
 */
using UnityEngine;

[System.Serializable]
public class PlayerDeathStatistics
{
	public PlayerDeath type;

	public float record;

	public bool resetEverySession;
}
