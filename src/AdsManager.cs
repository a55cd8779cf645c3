/*
 * Wraps ad display for the scene: Unity Ads rewarded and generic video placements, plus
 * Chartboost's more-apps page. Awake registers the shared instance and schedules InitializeAds.
 * ShowAd sends a request's zone and options to Unity Ads, so results come back through the
 * callback the AdsRequest set.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using System.Collections;
using ChartboostSDK;

public class AdsManager : MonoBehaviour
{
	public static AdsManager Instance { get; private set; }
	
	[Header("Chartboost Keys - Edit Chartboost Settings instead")]
	[SerializeField]
	bool displayChartboostAds;

	[Header("Unity Ads")]
	[SerializeField]
	bool displayUnityAds;

	public virtual void Initialize()
	{
		AdsManager.Instance = this;
	}

	void Awake()
	{
		Initialize();
		
		// The first try comes 10 seconds after start, then every 300 seconds until InitializeAds
		// cancels the repeat.
		InvokeRepeating("InitializeAds", 10.0f, 300.0f);
	}

	void InitializeAds()
	{
		// Retrying stops for good on platforms without ad support; after a successful Initialize,
		// the last check cancels the repeat too.
		if (!Advertisement.isSupported)
			CancelInvoke("InitializeAds");
		if (AdsManager.Instance && Advertisement.isSupported && !Advertisement.isInitialized)
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		if (Advertisement.isInitialized)
			CancelInvoke("InitializeAds");
	}
	
	private void OnEnable()
	{
		if (!Chartboost.hasMoreApps(CBLocation.Default))
			Chartboost.cacheMoreApps(CBLocation.Default);
	}
	
	private void OnDisable()
	{
	}

	public void DisplayMoreGames()
	{
		// With nothing cached, a tap only starts caching, and a later tap shows the page.
		if (Chartboost.hasMoreApps(CBLocation.Default))
			Chartboost.showMoreApps(CBLocation.Default);
		else
			Chartboost.cacheMoreApps(CBLocation.Default);
	}

	public bool CheckIfAdAvailable(AdsZone zone)
	{
		return Advertisement.IsReady(GetAdsZonePlacementId(zone));
	}

	public string GetAdsZonePlacementId(AdsZone zone)
	{
		if (zone == AdsZone.Revive)
		{
			return "rewardedVideoRevive";
		}
		else if (zone == AdsZone.Sakura)
		{
			return "rewardedVideoSakura";
		}
		else if (zone == AdsZone.DoubleRubies)
		{
			return "rewardedVideoDoubleRubies";
		}
		else if (zone == AdsZone.Generic)
		{
			return "video";
		}
		return "video";
	}

	public void ShowAd(AdsRequest adsRequest)
	{
		// Requests made while an ad shows, or before the SDK is ready, are dropped, and no result
		// callback runs.
		if (Advertisement.isShowing || !Advertisement.isSupported || !Advertisement.isInitialized)
			return;
		
		if (adsRequest == null)
			return;
		
		if (CheckIfAdAvailable(adsRequest.adsZone))
		{
			Advertisement.Show(GetAdsZonePlacementId(adsRequest.adsZone), adsRequest.options);
		}
		else
		{
			Debug.Log("something happened");
			return;
		}
	}

	private void LateUpdate()
	{
		// While ads are initialized, this rewrites AudioListener.pause every frame, muting audio
		// only for as long as an ad is showing.
		if (Advertisement.isSupported && Advertisement.isInitialized)
		{
			if (Advertisement.isShowing)
			{
				AudioListener.pause = true;
			}
			else
			{
				AudioListener.pause = false;
			}
		}
	}
	
	IEnumerator WaitForAd()
	{
		Debug.LogError("Unity Editor wait");
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;
		
		yield return null;
		
		while (Advertisement.isShowing)
		{
			yield return null;
		}
		
		Time.timeScale = currentTimeScale;
	}
}
