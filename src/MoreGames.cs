/*
 * UI hook that opens the more-apps page when an AdsManager instance exists.
 */
using UnityEngine;

public class MoreGames : MonoBehaviour {
	public void OpenMoreGames()
	{
		if (AdsManager.Instance)
		AdsManager.Instance.DisplayMoreGames();
	}
}
