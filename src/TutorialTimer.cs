/*
 * Finishes a tutorial step four real-time seconds after its timer starts, either on the first
 * Update or on any later enable. It then shows the HUD pivot and the first tutorialDisable entry.
 * Using real time keeps the timer running while timeScale is zero.
 */
using UnityEngine;

public class TutorialTimer : MonoBehaviour {
	
	public TutorialObject 	tutorialParent;
	float timeEnd	= 0f;
	public bool init = true;
	
	void OnEnable(){
		if( init )
			return;
		float duration = 4f;
		timeEnd	= Time.realtimeSinceStartup + duration;
	}
	
	void Update () {
		if( init ){
		
			init = false;
		}
		if( timeEnd <= 0f ){
			OnEnable();
			return;
		}
		RunnerHero.current.hudSystem.tutorial = true;
		
		if( timeEnd <= Time.realtimeSinceStartup ){
			RunnerHero.current.hudSystem.pivot.gameObject.SetActive( true );
			RunnerHero.current.hudSystem.tutorialDisable[0].gameObject.SetActive(true);
			tutorialParent.FinishTutorial();
		}
	}
}
