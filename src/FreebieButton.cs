using UnityEngine;

/// <summary>
/// The end screen's "double rubies" button: a rewarded ad that, watched to the end, grants the run's
/// rubies a second time (EndScreenMission.FreebieDoubleRubie); the button then goes away.
/// </summary>
public class FreebieButton : MonoBehaviour {

	AdsRequest adsRequest;

	public void ShowAd(){
		if(!AdsManager.Instance.CheckIfAdAvailable(AdsZone.DoubleRubies)){
			PopupManager.Instance.RewardedVideoNotAvailable.Open();
			return;
		}
		adsRequest = new AdsRequest();
		adsRequest.SetAds(AdsZone.DoubleRubies);
		AdsManager.Instance.ShowAd(adsRequest);
	}

	void Update(){
		if(adsRequest == null || !adsRequest.shouldReward){
			return;
		}
		adsRequest = null;
		GetComponentInParent<EndScreenMission>().FreebieDoubleRubie();
		gameObject.SetActive(false);
	}
}
