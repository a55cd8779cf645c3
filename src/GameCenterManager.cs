/*
 * Signs the player in to the platform social service at Start, and wraps score, achievement and UI
 * calls so that each one does nothing unless the local user is authenticated. After a successful
 * sign-in it builds a default Play Games configuration, turns on its debug logging and activates
 * it as the Social platform. A failed sign-in is only logged, and nothing retries it.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GameCenterManager : MonoBehaviour {

	public void Initialize()
	{
		Instance = this;
	}

	public static GameCenterManager Instance { get; private set; }

	// Use this for initialization
	void Awake () 
	{
		Initialize ();
	}

	public void Start()
	{
		Social.localUser.Authenticate(ProcessAuthentication);
	}

	void ProcessAuthentication (bool success) 
	{
		if (success) 
		{
			PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
			
			PlayGamesPlatform.DebugLogEnabled = true;
			PlayGamesPlatform.InitializeInstance(config);
			PlayGamesPlatform.Activate();
			
			Debug.Log("Authenticated, checking achievements");
		}
		else 
		{
			Debug.Log("Failed to authenticate");
		}
	}

	public void ReportScore (string leaderboardID, long score) 
	{
		if (Social.localUser.authenticated) 
		{
			Social.ReportScore(score, leaderboardID, (bool success) => {
				Debug.LogError(success ? "Reported to" + leaderboardID + " successfully" : "Failed to report score to leaderboard");
			});
		}
	}

	public void ReportProgress (string achievementID) 
	{
		if (Social.localUser.authenticated) 
		{
			// Progress 100 reports the achievement as fully unlocked; the outcome is logged at
			// error level either way.
			Social.ReportProgress(achievementID, 100, (bool success) => {
				Debug.LogError(success ? "Reported achievement " + achievementID + " successfully" : "Failed to report achievement");
			});
		}
	}
	
	public void ShowAchievement () 
	{
		if (Social.localUser.authenticated) 
		{
			Social.ShowAchievementsUI();
		}
	}

	public void ShowLeaderboard () 
	{
		if (Social.localUser.authenticated) 
		{
			Social.ShowLeaderboardUI();
		}
	}

	// HELPER FUNCTIONS
	public string GetUsername()
	{
		// Returns "undefined" when no one is signed in.
		string username = "undefined";
		if (Social.localUser.authenticated) 
		{
			username = Social.localUser.userName;
		}
		return username;
	}

	public bool CheckIfAuthenticated()
	{
		return Social.localUser.authenticated;
	}
}
