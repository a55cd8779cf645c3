using UnityEngine;

/// <summary>
/// One entry of the LeaderBoard: a score to beat.
/// </summary>
[System.Serializable]
public class LeaderScore
{
	public int score;
}
