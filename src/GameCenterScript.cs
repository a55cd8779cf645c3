/*
 * Fills a welcome label with the username from GameCenterManager and passes leaderboard and
 * achievement button presses on to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCenterScript : MonoBehaviour
{
	public Text username;
	public Text gameCenterText;

	private void Awake()
	{
		this.username.text = "Welcome " + GameCenterManager.Instance.GetUsername();
		this.gameCenterText.text = "Google Play";
	}

	public void DisplayLeaderboardUI()
	{
		GameCenterManager.Instance.ShowLeaderboard();
	}

	public void DisplayAchievementUI()
	{
		GameCenterManager.Instance.ShowAchievement();
	}
}
