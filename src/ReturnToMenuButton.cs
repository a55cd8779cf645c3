using UnityEngine;

/// <summary>
/// The end screen's menu button: after the transition it goes back to the title screen.
/// </summary>
public class ReturnToMenuButton : MonoBehaviour {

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
		LoadingScreen.LoadScene(0);
	}
}
