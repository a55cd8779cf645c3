using UnityEngine;

[System.Serializable]
public class SlotMachineReward
{
	public SlotMachineRewardType rewardType;
	public float rewardAmount = 0;
	public Sprite rewardSprite;
}

public class SlotMachine : MonoBehaviour {
	
	public SlotMachine () {
	}
	
	public SlotMachineReward[] reward;
	public GameObject bonusScreen;
	public UnityEngine.UI.Image spriteRenderer;
	
	private int currentRoll = 0;
	private float spinDuration = 20;
	private float speed = 10;
	
	public AudioClip audioRoll;
	public AudioClip audioBonusWin;
	public AudioClip audioBonusLose;
	
	/// <summary>
	/// 21 differs from the first spin step, (int)(20*3) = 60, so the first Update rolls.
	/// </summary>
	private int lastRandom = 21;
	private int lastSpinInt = 21;
	
	private bool tapped = false;
	
	public GameObject rewardText;
	private bool rewardShown;
	
	float lastRealtime = 0;
	float realTimeDelta = 0;
	
	void Roll()
	{
		// A repeat of the previous pick moves to the next index and wraps, so with 3 rewards, a
		// previous pick of 2 and a new pick of 2, the result is 0. reward must not be empty.
		int pick = Random.Range(0,reward.Length);
				
		if(lastRandom == pick) {
			pick++;
		}
		
		pick = pick % reward.Length;
		lastRandom = pick;
		
		spriteRenderer.sprite = reward[pick].rewardSprite;
		if (GameSettings.GetSound())
			GetComponent<AudioSource>().PlayOneShot(audioRoll);
		currentRoll = pick;
	}
	
	void ShowReward()
	{
		bool rewardWon = false;
		switch (reward[currentRoll].rewardType)
		{
		case SlotMachineRewardType.Keys:
			RunnerHero.NextSlotMachineBonus = reward[currentRoll].rewardType;
			rewardWon = true;
			break;
		case SlotMachineRewardType.RandomCharacter:
			MainCharacterModel.randomCharacter = true;
			rewardWon = true;
			break;
		case SlotMachineRewardType.Revive:
			rewardWon = true;
			break;
		case SlotMachineRewardType.Rubies:
			rewardWon = true;
			RunnerHero.NextSlotMachineBonus = reward[currentRoll].rewardType;
			break;
		case SlotMachineRewardType.Sakura:
			rewardWon = true;
			RunnerHero.NextSlotMachineBonus = reward[currentRoll].rewardType;
			break;
		}
		
		rewardShown = true;
		if (GameSettings.GetSound())
		{
			if (rewardWon)
				GetComponent<AudioSource>().PlayOneShot(audioBonusWin);
			else
				GetComponent<AudioSource>().PlayOneShot(audioBonusLose);
		}
	}
	
	void Update()
	{
		// Uses unscaled real time so the spin runs even while Time.timeScale is 0. On the first
		// frame the delta stays 0.
		if (lastRealtime>0) realTimeDelta = Time.realtimeSinceStartup - lastRealtime;
		lastRealtime = Time.realtimeSinceStartup;
		
		//handle spin duration
		if(speed < 0)
		{
			//show reward, and then we can go back to main menu haha
			if (rewardShown)
			{
				// Once the reward is shown, the next tap closes the bonus screen and ends the run.
				if(Input.GetMouseButtonDown(0))
				{
					bonusScreen.SetActive(false);
					RunnerHero.current.EndGame();
				}
			}
			else
			{
				ShowReward();
			}
			
			return;
		}
		
		//handle spin speed
		spinDuration-=realTimeDelta*speed;
		
		// Before a tap, speed stays 10 and never drops, so the reel spins until tapped.
		// spinDuration falls from 20 at 10 per second, so the tap prompt appears after about 1
		// second.
		if(!tapped)
		{
			//if tapped is not true, then stop after a while, because we would've tapped
			if(spinDuration < 10)
			{
				if (!tapped)
					rewardText.gameObject.SetActive(true);
				if(Input.GetMouseButtonDown (0))
				{
					rewardText.gameObject.SetActive(false);
					// After the tap, speed falls from 3 at 1.1 per second and reaches 0 after
					// about 2.7 seconds.
					speed = 3;
					tapped = true;
					
				}
			}
			else
			{
				rewardText.gameObject.SetActive(false);
			}
			
			//so we never have the same character being rolled
			//to create a variety effect per roll
			if(lastSpinInt!=(int)(spinDuration*3))
			{
				// Rolls each time spinDuration*3 crosses an integer, but at most once per frame.
				lastSpinInt = (int)(spinDuration*3);
				Roll();
			}
			
		}
		else
		{
			//we also roll on tapped but we do this depending on spin count.. eeh i think
			if(lastSpinInt!=(int)(spinDuration*3))
			{
				lastSpinInt = (int)(spinDuration*3);
				Roll();
			}
			
			//halt halt halt..
			speed-=realTimeDelta*1.1f;
		}
	}
}
