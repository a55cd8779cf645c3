/*
 * Shows and sells levels of one BuffSkills entry. Awake reads the stored level into upgradeCount,
 * and UpdateCost then sets the cost, description and icons. A skill (isSkill) can be bought once,
 * while a buff can level up until every toggle icon is lit. OnMouseUp checks these limits and
 * spends currency. It then raises both the local count and the stored BuffSkill level, redraws the
 * button, and grants a special achievement once all buffs are maxed.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeButton : MonoBehaviour {

	public Toggle[] upgradeIcon;
	public Text upgradeCost;

	public GameObject alertRubies;

	public Text descriptionText;

	public BuffSkills skill;
	public bool isSkill;
	int upgradeCount;

	BuffSkill buffSkill;

	void Awake()
	{
		buffSkill = new BuffSkill(skill);
		upgradeCount = buffSkill.GetBuffLevel();
		UpdateCost();
	}

	void UpdateCost()
	{
		// Dummy entries show a placeholder and are also rejected in OnMouseUp.
		if(skill == BuffSkills.Dummy) {
			upgradeCost.text = "WIP";
			return;
		}

		//full
		if(upgradeCount > 0 && isSkill) {
			UpgradeFull();
			return;
		}

		//update description
		if(isSkill) {
			upgradeCost.text = GetCost().ToString("n0");
		} else {
			if(skill == BuffSkills.ScoreBonus) {
				descriptionText.text = "INSTANT " + BuffSkill.GetBuffTime(skill, upgradeCount).ToString() + "X BONUS";
			} else {
				descriptionText.text = "LASTS FOR " + BuffSkill.GetBuffTime(skill, upgradeCount).ToString() + " SECS";
			}
			

			// Lights one toggle per level bought, e.g. level 2 turns on icons 0 and 1.
			for(int i = 0; i < upgradeCount; i++){
				upgradeIcon[i].isOn = true;
			}

			//full
			if(upgradeCount >= upgradeIcon.Length) {
				UpgradeFull();
				return;
			}

			upgradeCost.text = GetCost().ToString("n0");
		}
		
	}

	void UpgradeFull()
	{
		//full
		if(isSkill) {
			upgradeCost.text = "USED";
		} else {
			upgradeCost.text = "FULL";
		}
	}

	int GetCost()
	{
		// Price of the next level. From level 7 up it is (level+1)*3000, e.g. level 7 costs
		// 24,000.
		switch(upgradeCount) {
		case 0:
			return 100;
		
		case 1:
			return 1000;

		case 2:
			return 2000;

		case 3:
			return 5000;

		case 4:
			return 10000;

		case 5:
			return 15000;

		case 6:
			return 20000;

		default:
			return (upgradeCount+1)*3000;
		};
	}

	public void OnMouseUp()
	{
		if(skill == BuffSkills.Dummy) {
			UISoundLibrary.PlayWrong();
			return;
		}

		if(isSkill) {
			//full
			if(upgradeCount > 0) {
				UISoundLibrary.PlayWrong();
				return;
			}
		} else {
			//full
			if(upgradeCount >= upgradeIcon.Length){
				UISoundLibrary.PlayWrong();
				return;
			}
		}

		//do not have enough currency
		if(!ScoreTable.SpendCurrency(GetCost()))
		{
			UISoundLibrary.PlayWrong();
			if(PopupManager.Instance) {
				// Clearing first stops listeners from piling up across repeated failed taps. The
				// button then opens the premium overlay and closes the popup.
				PopupManager.Instance.NoRubies.specialButton.onClick.RemoveAllListeners();
				PopupManager.Instance.NoRubies.specialButton.onClick.AddListener(
					() => {
						OverlayManager.Instance.Open(OverlayMenu.Premium);
					}
				);

				PopupManager.Instance.NoRubies.specialButton.onClick.AddListener(
					() => {
						PopupManager.Instance.NoRubies.Close();
					}
				);

				PopupManager.Instance.NoRubies.Open();	
			}
			
			return;
		}

		// Both counters advance together so the display matches the stored level.
		upgradeCount++;
		buffSkill.AddLevel();

		AnalyticsSystem.Instance.BoughtUpgrade(skill.ToString(), upgradeCount);
		
		UpdateCost();

		if(BuffSkill.AreBuffsMaxedOut())
		{
			if(RunnerHero.DebugMode) 
				Debug.Log("maxed out");
			
			AchievementSystem.UnlockSpecial(14);
		}

		UISoundLibrary.PlayDown();
	}

}
