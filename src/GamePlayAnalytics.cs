/*
 * Collects the stats of one mission play and sends them as Unity Analytics custom events.
 * ReportGamePlay sends "gamePlay", adds the play and its rubies and sakura to the current session
 * totals, then clears AnalyticsSystem.currentGamePlay. ReportGameDeath tallies the death for the
 * session and sends "gameDeath".
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class GamePlayAnalytics
{
	public int MissionNumber { set; get; }
	
	public bool IsMissionReplay { set; get; }

	public int NumberOfRevives { set; get; }
	public int CharacterUsed { set; get; }
	public int WeaponUsed { set; get; }
	public int EarnedRubies { set; get; }
	public int EarnedSakura { set; get; }

	
	public void ReportGamePlay()
	{
		string customEvent = "gamePlay";
		var items = new Dictionary<string, object>
		{
			{ "sessionNumber", AnalyticsSystem.currentPlaySession.SessionNumber }, 
			{ "missionNumber", MissionNumber }, 
			{ "isMissionReplay", IsMissionReplay },
			{ "numberOfRevives", NumberOfRevives },
			{ "characterUsed", CharacterUsed },
		{ "weaponUsed", WeaponUsed },
		{ "earnedRubies", EarnedRubies },
		{ "earnedSakura", EarnedSakura }
		};
		Analytics.CustomEvent( customEvent, items );

		AnalyticsSystem.currentPlaySession.TotalPlays ++;
		AnalyticsSystem.currentPlaySession.TotalEarnedRubies += EarnedRubies;
		AnalyticsSystem.currentPlaySession.TotalEarnedSakura += EarnedSakura;

		// Clearing the shared reference ends this play's tracking; reporting the same object again
		// would add its totals to the session twice.
		AnalyticsSystem.currentGamePlay = null;
	}

	public void ReportGameDeath(PlayerDeath CauseOfDeath)
	{
		AnalyticsSystem.Instance.AddPlayerDeathData(CauseOfDeath, 1.0f);
		string customEvent = "gameDeath";
		var items = new Dictionary<string, object>
		{
			{ "sessionNumber", AnalyticsSystem.currentPlaySession.SessionNumber }, 
			{ "missionNumber", MissionNumber }, 
			{ "gameDeath", CauseOfDeath.ToString() }
        };
		Analytics.CustomEvent( customEvent, items );
	}
}
