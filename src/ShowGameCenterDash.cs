/*
 * Awake shows the apple sprite on the icon; ShowGameCenter opens the GameCenterHub overlay if
 * already authenticated, and otherwise calls GameCenterManager.Instance.Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowGameCenterDash : MonoBehaviour {
	
	public Image icon;
	public Sprite apple;
	public Sprite google;
	public Sprite amazon;
	
	public ShowGameCenterDash () {
		
	}

	void Awake()
	{
		icon.sprite =  apple;
	}
	
	public void ShowGameCenter()
	{
		if (GameCenterManager.Instance.CheckIfAuthenticated())
		{
			if (OverlayManager.Instance)
				OverlayManager.Instance.Open(OverlayMenu.GameCenterHub);
		}
		else
			GameCenterManager.Instance.Start();
	}
}
