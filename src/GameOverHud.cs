/*
 * Revive screen shown after a failed run. Each showing offers either a free revive by rewarded ad,
 * available until one ad revive has been granted and only if an ad is ready, or a paid revive
 * whose price rises per showing. LateUpdate runs a four-second countdown on real time. Nothing
 * counts down until EnableCountdown shows the countdown image, and an open ad, popup or premium
 * overlay restarts it. When time runs out, Skip starts the slot machine and hides the screen.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GameOverHud : MonoBehaviour
{
	private float timeStart;
	public Slider progress;
	public Text textPrice;
	public Text textInfo;
	public Image countDown;
	public Image[] darkenImage;
	public Image backgroundFlash;
	public Button reviveButton;
	public Color reviveDisableColor;
	public Sprite[] startCountDown;
	public AudioClip[] countDownSound;
	public TipPanel tipPanel;
	public GameObject sakuraToolTip;
	public SakuraText sakuraUpdate;
	public GameObject sakuraIcon;
	/// <summary>
	/// Incremented in OnEnable, so the first showing already reads 1 when RevivePrice uses it.
	/// </summary>
	private int timesReviveHudAppeared;
	private bool rewardedAdsShown;
	/// <summary>
	/// Request for the revive ad; LateUpdate polls its shouldReward flag.
	/// </summary>
	private AdsRequest reviveAdsRequest;
	/// <summary>
	/// Chosen once per OnEnable, so Revive and the labels agree for that showing.
	/// </summary>
	private bool displayAds;

	/// <summary>
	/// Price rises with each showing: 5 for the first, 10 for the second, 20 from the third on.
	/// </summary>
	private int RevivePrice()
	{
		int price = 5;
		if (this.timesReviveHudAppeared >= 3)
			price = 20;
		else if (this.timesReviveHudAppeared >= 2)
			price = 10;
		return price;
	}

	public void Revive()
	{
		if (this.displayAds)
		{
			// Availability is checked again when the button is pressed; without an ad, a
			// not-available popup opens instead, if a popup manager exists.
			if (AdsManager.Instance.CheckIfAdAvailable(AdsZone.Revive))
			{
				this.reviveAdsRequest = new AdsRequest();
				this.reviveAdsRequest.SetAds(AdsZone.Revive);
				AdsManager.Instance.ShowAd(this.reviveAdsRequest);
			}
			else
			{
				if (!((Object) PopupManager.Instance != (Object) null))
					return;
				PopupManager.Instance.RewardedVideoNotAvailable.Open();
			}
		}
		else if (!RunnerHero.current.ReviveCharacter(this.RevivePrice()) && ((Object) PopupManager.Instance != (Object) null))
			PopupManager.Instance.NoSakura.Open();
	}

	private bool DisplayRewardedAds()
	{
		if (this.rewardedAdsShown)
			return false;
		if (AdsManager.Instance.CheckIfAdAvailable(AdsZone.Revive))
			return true;
		return false;
	}

	private void OnEnable()
	{
		this.countDown.gameObject.SetActive(false);
		this.tipPanel.UpdateTip();
		this.timeStart = Time.realtimeSinceStartup;
		this.sakuraUpdate.ForceUpdate();
		++this.timesReviveHudAppeared;
		this.displayAds = this.DisplayRewardedAds();
		if (this.displayAds)
		{
			this.textInfo.text = "WATCH AN AD FOR A FREE REVIVE";
			this.sakuraIcon.SetActive(false);
			this.sakuraToolTip.SetActive(false);
			this.textPrice.text = "YES";
		}
		else
		{
			this.textInfo.text = "REVIVE";
			this.sakuraIcon.SetActive(true);
			this.sakuraToolTip.SetActive(true);
			if (this.RevivePrice() <= 0)
				this.textPrice.text = "FREE";
			else
				this.textPrice.text = this.RevivePrice().ToString();
		}
	}

	public void Skip()
	{
		RunnerHero.current.StartSlotMachine();
		this.gameObject.SetActive(false);
	}

	public void EnableCountdown()
	{
		this.countDown.gameObject.SetActive(true);
	}

	private void OnDisable()
	{
		this.countDown.gameObject.SetActive(false);
	}

	private void LateUpdate()
	{
		// The currency bar is shown only while the premium overlay is open.
		if (OverlayManager.Instance.IsOpen(OverlayMenu.Premium))
			OverlayManager.Instance.Open(OverlayMenu.CurrencyBar);
		else
			OverlayManager.Instance.Close(OverlayMenu.CurrencyBar);
		// Any of these conditions resets timeStart, so the full four seconds start again once they
		// clear.
		if (!this.countDown.gameObject.activeInHierarchy || Advertisement.isShowing || PopupManager.Instance.AnyPopupIsOpen() || OverlayManager.Instance.IsOpen(OverlayMenu.Premium))
		{
			this.timeStart = Time.realtimeSinceStartup;
		}
		else
		{
			// Once an ad has set the reward flag, the screen revives once for free and clears the
			// flag; an ad closed before its end leaves the countdown running.
			if (!this.rewardedAdsShown && this.reviveAdsRequest != null && this.reviveAdsRequest.shouldReward)
			{
				this.rewardedAdsShown = true;
				this.reviveAdsRequest.shouldReward = false;
				RunnerHero.current.ReviveCharacter(0);
			}
			else
			{
				float elapsed = Time.realtimeSinceStartup - this.timeStart;
				// Each tap moves timeStart back by 0.6 seconds, which shortens the countdown from
				// the next frame on.
				if (Input.GetMouseButtonDown(0))
					this.timeStart -= 0.6f;
				// Four seconds map onto progress from 0 to 1; countdownValue counts down from 3 to 0.
				float progress = elapsed * 0.25f;
				if (progress >= 1f)
					this.Skip();
				// For example, 2.2 seconds elapsed gives progress 0.55 and countdownValue 1.35,
				// which selects sprite 1.
				float countdownValue = (1f - progress) * 3f;
				// countdownValue only truncates to 3 at exactly progress equal to 0, so this branch
				// handles the very first frame.
				if ((int) countdownValue == 3)
				{
					Color color = new Color(255f, 255f, 255f, 1f);
					color.a = countdownValue - 3f;
					if (color.a > 0.95f)
						color = new Color(255f, 255f, 255f, 100f);
					else
					{
						color.r = color.g = color.b = 0.0f;
						color.a = color.a * 0.5f + 0.5f;
					}
					this.backgroundFlash.color = color;
					this.countDown.gameObject.SetActive(false);
				}
				else
				{
					for (int index = 0; index < this.startCountDown.Length; ++index)
					{
						// The first frame that shows a number re-enables the revive button,
						// whitens the darkened images and shows the countdown image.
						if (!this.countDown.gameObject.activeSelf)
						{
							this.reviveButton.interactable = true;
							foreach (Image image in this.darkenImage)
							{
								if ((bool) image)
									image.color = Color.white;
							}
							this.countDown.gameObject.SetActive(true);
						}
						if ((int) countdownValue == index)
						{
							// The sound plays only when the sprite changes, so once per number,
							// and only when sound is enabled.
							if ((Object) this.countDown.sprite != (Object) this.startCountDown[index])
							{
								if (GameSettings.GetSound())
									this.GetComponent<AudioSource>().PlayOneShot(this.countDownSound[index]);
								this.countDown.sprite = this.startCountDown[index];
							}
						}
					}
				}
			}
		}
	}
}
