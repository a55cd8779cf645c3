using UnityEngine;

/// <summary>
/// Tapping activates the hero's current skill and plays this object's sound if enabled.
/// </summary>
public class UseBuffButton : MonoBehaviour {

	void OnMouseDown()
	{
		RunnerHero.current.ActivateCurrentSkill();

		if(GameSettings.GetSound())
			GetComponent<AudioSource>().Play();
	}

}
