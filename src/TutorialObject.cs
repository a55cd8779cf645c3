using UnityEngine;

/// <summary>
/// A step of the first play's tutorial. While it is shown it is the hero's current tutorial; it
/// ends when the player does its action (or when its quota or timer ends it), and the next step
/// follows. tutorialSkip is true once the tutorial is not to be played.
/// </summary>
public class TutorialObject : MonoBehaviour {

	public static bool tutorialSkip = true;

	public TutorialAction tutorialAction;
	public GameObject nextTutorial;

	void OnEnable(){
		RunnerHero.current.currentTutorial = this;
	}

	/// <summary>The player did an action: a step that asks for it (or for any) is done.</summary>
	public void Act(TutorialAction action){
		if(tutorialAction == action || tutorialAction == TutorialAction.All){
			FinishTutorial();
		}
	}

	public void FinishTutorial(){
		if(RunnerHero.current.currentTutorial == this){
			RunnerHero.current.currentTutorial = null;
		}
		gameObject.SetActive(false);
		if(nextTutorial != null){
			nextTutorial.SetActive(true);
		}
	}
}
