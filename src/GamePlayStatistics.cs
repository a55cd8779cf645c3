/*
 * Serializable pair of a Stat type and a float record, optionally reset each session.
 */
using UnityEngine;

[System.Serializable]
public class GamePlayStatistics
{
	public Stat type;

	public float record;

	public bool resetEverySession;
}
