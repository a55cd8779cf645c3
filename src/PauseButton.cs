/*
 * On release, opens the pause screen, playing a sound only if not already paused; ignored while
 * the hero is disabled.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour
{
	private void OnMouseUp()
	{
		if (!RunnerHero.current.enabled)
		{
			Debug.Log("Runner hero not active");
			return;
		}
		if (!RunnerHero.current.hudSystem.IsPaused())
		{
			UISoundLibrary.PlayDown();
		}
		RunnerHero.current.hudSystem.StartPauseScreen();
	}
}
