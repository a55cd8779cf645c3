using UnityEngine;

/// <summary>
/// The end screen's replay button: after the transition it starts the same mission again.
/// </summary>
public class ReplayButton : MonoBehaviour {

	public TransitionAnimation transitionAnimation;

	public void SetTransition(){
		transitionAnimation = IntroAPI.Instance.transitionAnimation;
		transitionAnimation.UpdateGameObject(this.gameObject);
		transitionAnimation.UpdateFunction("Open");
		transitionAnimation.gameObject.SetActive(true);
	}

	public void TransitionInvoke(){
		Open();
	}

	public void Open(){
		MissionPlay.LoadMission(RunnerHero.current.GetMission());
	}
}
