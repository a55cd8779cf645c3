/*
 * Declares the player statistics contract. Stats.loadPlayerStats returns a pending result typed as
 * Stats_LoadPlayerStatsResultObject. Stats_LoadPlayerStatsResult exposes a PlayerStats object
 * holding per-player metrics such as sessions, spending and churn.
 */
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats {
	public interface PlayerStats {
		float getAverageSessionLength();
		float getChurnProbability();
		int getDaysSinceLastPlayed();
		int getNumberOfPurchases();
		int getNumberOfSessions();
		float getSessionPercentile();
		float getSpendPercentile();
		float getSpendProbability();
		float getHighSpenderProbability();
		float getTotalSpendNext28Days();
	}

	public interface Stats {
		PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient apiClient, bool forceReload);
	}

	public interface Stats_LoadPlayerStatsResult : Result {
		PlayerStats getPlayerStats();
	}
}
