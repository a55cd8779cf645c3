/*
 * Describes one ad to show: its zone, the ShowOptions passed to Unity Ads and, afterwards, whether
 * the player earned a reward. SetAds must run before AdsManager.ShowAd, since it creates the
 * options and attaches the result callback that reports the outcome to analytics.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsRequest
{
	public AdsZone adsZone;
	public bool shouldReward;
	public ShowOptions options;

	public void SetAds(AdsZone _adsZone)
	{
		adsZone = _adsZone;
		options = new ShowOptions();
		
		// Revive, Sakura and DoubleRubies use the rewarded handler, which sets shouldReward;
		// Generic only reports.
		if (adsZone == AdsZone.Revive 
			|| adsZone == AdsZone.Sakura
			|| adsZone == AdsZone.DoubleRubies)
		{
			options.resultCallback = RewardedAdCallbackhandler;
		}
		else if (adsZone == AdsZone.Generic)
		{
			options.resultCallback = AdCallbackhandler;
		}
	}
	
	void AdCallbackhandler (UnityEngine.Advertisements.ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Failed:
			AnalyticsSystem.Instance.AdsOpportunity(adsZone.ToString(), "failed");
			break;
		case ShowResult.Finished:
			AnalyticsSystem.Instance.AdsOpportunity(adsZone.ToString(), "success");
			UISoundLibrary.PlayOkay();
			break;
		case ShowResult.Skipped:
			AnalyticsSystem.Instance.AdsOpportunity(adsZone.ToString(), "skipped");
			break;
		}
	}
	
	/// <summary>
	/// Counts the outcome in the current session's rewarded-ad totals and reports it. It sets
	/// shouldReward true only on Finished, so the flag reflects the latest result.
	/// </summary>
	void RewardedAdCallbackhandler (UnityEngine.Advertisements.ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Failed:
			AnalyticsSystem.currentPlaySession.TotalFailedRewardedAdsPlayed ++;
			AnalyticsSystem.Instance.RewardedAdsOpportunity(adsZone.ToString(), "failed");
			shouldReward = false;
			break;
		case ShowResult.Finished:
			UISoundLibrary.PlayOkay();
			AnalyticsSystem.currentPlaySession.TotalRewardedAdsPlayed ++;
			AnalyticsSystem.Instance.RewardedAdsOpportunity(adsZone.ToString(), "success");
			shouldReward = true;
			break;
		case ShowResult.Skipped:
			AnalyticsSystem.currentPlaySession.TotalSkippedRewardedAdsPlayed ++;
			AnalyticsSystem.Instance.RewardedAdsOpportunity(adsZone.ToString(), "skipped");
			shouldReward = false;
			break;
		}
	}
}
