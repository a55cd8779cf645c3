using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

/// <summary>
/// Per-session totals, sent as the "session" and "sessionDeaths" events.
/// </summary>
public class PlaySessionAnalytics
{
	public int SessionNumber { set; get; }
	
	public int TotalPlays { set; get; }

	public int TotalEarnedRubies { set; get; }
	public int TotalEarnedSakura{ set; get; }

	public int TotalRewardedAdsPlayed { set; get; }
	public int TotalFailedRewardedAdsPlayed { set; get; }
	public int TotalSkippedRewardedAdsPlayed { set; get; }
	
	/// <summary>
	/// Sends the totals plus a death count for every death type; the keys are event names on the
	/// analytics side, so renaming them splits the data. The service takes at most 10 parameters an
	/// event, so the counts past the tenth go, with the session number, in "sessionDeaths".
	/// </summary>
	public void ReportSession()
	{
		string customEvent = "session";
		var items = new Dictionary<string, object>
		{
			{ "sessionNumber", SessionNumber }, 
			{ "totalPlays", TotalPlays }, 
			{ "totalRubiesEarned", TotalEarnedRubies },
			{ "totalSakuraEarned", TotalEarnedSakura },
			{ "totalRewardedAdsPlayed", TotalRewardedAdsPlayed },
			{ "totalFailedRewardedAdsPlayed", TotalFailedRewardedAdsPlayed },
			{ "totalSkippedRewardedAdsPlayed", TotalSkippedRewardedAdsPlayed },
			{ "deathByNone", AnalyticsSystem.Instance.GetPlayerDeathData (PlayerDeath.None) },
			{ "deathByBerserker", AnalyticsSystem.Instance.GetPlayerDeathData (PlayerDeath.Berserker) },
			{ "deathByBoss", AnalyticsSystem.Instance.GetPlayerDeathData (PlayerDeath.Boss) }
		};
		var deaths = new Dictionary<string, object>
		{
			{ "sessionNumber", SessionNumber },
			{ "deathByInstantMook", AnalyticsSystem.Instance.GetPlayerDeathData (PlayerDeath.SuddenMook) },
			{ "deathByJumper", AnalyticsSystem.Instance.GetPlayerDeathData (PlayerDeath.Jumper) },
			{ "deathByMook", AnalyticsSystem.Instance.GetPlayerDeathData (PlayerDeath.Mook) },
			{ "deathByTrapJump", AnalyticsSystem.Instance.GetPlayerDeathData (PlayerDeath.TrapJump) },
			{ "deathByTrapSlide", AnalyticsSystem.Instance.GetPlayerDeathData (PlayerDeath.TrapSlide) },
			{ "deathByTrapStatic", AnalyticsSystem.Instance.GetPlayerDeathData (PlayerDeath.TrapStatic) },
			{ "deathByPitfall", AnalyticsSystem.Instance.GetPlayerDeathData (PlayerDeath.Pitfall) },
			{ "deathByGroggy", AnalyticsSystem.Instance.GetPlayerDeathData (PlayerDeath.Groggy) },
			{ "deathByProjectile", AnalyticsSystem.Instance.GetPlayerDeathData (PlayerDeath.Projectile) }
        };
		Analytics.CustomEvent (customEvent, items);
		Analytics.CustomEvent ("sessionDeaths", deaths);
	}
}
