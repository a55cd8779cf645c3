using UnityEngine;

public class GameCenterButton : MonoBehaviour {
    /// <summary>
    /// Shows the leaderboard UI.
    /// </summary>
    public void ShowLeaderboardUI() {
        // Forwards the request to GameCenterManager's shared instance.
        GameCenterManager.Instance.ShowLeaderboard();
    }
}
