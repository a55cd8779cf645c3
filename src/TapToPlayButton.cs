/*
 * Shows the thumbnail for the highest bought stage and, on a tap while the allowed slider is
 * current, loads GotoScene. Each Update scans stagePlayButtons from the end, rerunning each one's
 * Awake before reading bought, and picks index 0 when none is bought.
 */
using UnityEngine;
using UnityEngine.UI;

public class TapToPlayButton : MonoBehaviour {
	
	public Image image;
	public Sprite[] thumbnails;
	public int GotoScene = 3;
	public int AllowOnSlider = 2;
	public BuyButtonStore[] stagePlayButtons;
	
	public TapToPlayButton () {
		
	}
	
	int GetLatestStageUnlocked()
	{
		for (int iterate = stagePlayButtons.Length - 1;iterate >=0;iterate-- )
		{
			if ( stagePlayButtons[iterate] == null )
				continue;
			
			stagePlayButtons[iterate].Awake();
			if (stagePlayButtons[iterate].bought)
				return iterate;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Starts at 0, so a result of 0 leaves the image's original sprite in place.
	/// </summary>
	int lastUpdate;

	public void Update()
	{
		int stage = GetLatestStageUnlocked();
		
		if (lastUpdate == stage)
			return;

		image.sprite = thumbnails[stage];
		lastUpdate = stage;
	}
	
	public void OnMouseUp()
	{
			if(MenuCategorySliderSystem.current.currentSlider!=AllowOnSlider)
				return;
			UISoundLibrary.PlayDown();

			LoadingScreen.LoadScene( GotoScene );
	}
}
