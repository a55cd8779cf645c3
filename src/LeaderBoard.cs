using UnityEngine;

/// <summary>
/// The leaders the run HUD counts down to. Each call to GetLowestLeader gives the next one to
/// beat: the lowest leader above both the player's high score and the leader given last.
/// </summary>
public class LeaderBoard : MonoBehaviour
{
	public LeaderScore[] leaders;

	private LeaderScore lastLeader;

	/// <summary>
	/// Returns null once no leader is left above; HudSystem then shows the player's own high score.
	/// </summary>
	public LeaderScore GetLowestLeader()
	{
		int beaten = ScoreTable.HighScore;
		if (lastLeader != null && lastLeader.score > beaten)
			beaten = lastLeader.score;
		LeaderScore lowest = null;
		foreach (LeaderScore leader in leaders)
		{
			if (leader.score > beaten && (lowest == null || leader.score < lowest.score))
				lowest = leader;
		}
		if (lowest != null)
			lastLeader = lowest;
		return lowest;
	}
}
