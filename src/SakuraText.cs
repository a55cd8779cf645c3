/*
 * Shows the player's sakura count on a UI Text or a TextMesh, adding the current run's count when
 * in game. After a gain, it shows "+amount" in yellow for a pause before counting it down.
 */
using UnityEngine;
using UnityEngine.UI;

public class SakuraText : MonoBehaviour
{
	public TextMesh textMesh;
	public Text textUI;
	
	public bool ingame;
	
	public bool alwaysUpdate = true;
	
	int score = -1;

	float pause;
	float addAmount;
	
	private void Awake()
	{
		ScoreTable.LoadData();
	}

	public void ForceUpdate()
	{
		ScoreTable.LoadData();
		score = -1;
	}

	public void AddAmount(int amount)
	{
		if (amount <= 0)
			return;

		pause = 2.0f;
		addAmount = amount;
	}

	public void AddAmountFreebie(int amount)
	{
		if (amount <= 0)
			return;
		
		pause = 2.0f;
		score += amount;
		addAmount = amount;
	}

	private void Update()
	{
		// A score of -1 forces the total to reload on the next frame, which is how ForceUpdate
		// works.
		if (score < 0 || alwaysUpdate)
		{
			score = 0;
			score += ScoreTable.GetOverallScore().sakuraCount;
			
			if (ingame)
				score += RunnerHero.current.hudSystem.currentScore.sakuraCount;
		}

		if (textUI != null)
		{
			// For example, +50 stays for 2 seconds, then drains at 300 per second, about a sixth
			// of a second, before the total returns.
			if (addAmount > 0.0f)
			{
				textUI.text = "+" + (int)(addAmount);
				
				if (pause > 0.0f)
				{
					pause -= Time.deltaTime * 1.0f;
					
				}
				else
					addAmount -= Time.deltaTime * 300.0f;

				textUI.color = Color.yellow;
			}
			else
			{
				textUI.color = Color.white;
				textUI.text = score.ToString();
			}
		}
		else
			textMesh.text = score.ToString();
	}
}
