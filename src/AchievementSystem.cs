/// <summary>
/// The game's achievement hooks, meant to report to Google Play Games through GameCenterManager.
/// </summary>
public static class AchievementSystem {

	/// <summary>
	/// A special achievement: 1 + diorama index for each diorama bought, 12 for all dioramas, 14
	/// for all buffs maxed (AwardCamera, UpgradeButton). No GPGSIds entry is tied to these numbers
	/// in the code, so nothing is reported yet.
	/// </summary>
	public static void UnlockSpecial(int id)
	{
	}

	/// <summary>
	/// Called by ScoreTable.SaveData on every save. The code gives no thresholds for the totals
	/// (rubies, sakura, kills, distance, score), so nothing is reported yet.
	/// </summary>
	public static void CheckAllAchievements()
	{
	}
}
