using System.Collections;
using UnityEngine;

/// <summary>
/// The logo intro. It survives the scene load that follows it, shows its logo for logoTime, then
/// loads the second scene, unless told not to because its creator loads the next scene itself.
/// </summary>
public class LoadingIntro : MonoBehaviour {

	public GameObject logo;
	public float logoTime = 3f;
	public int secondScene = 0;
	private bool transitionToSecond = true;

	public void DontTransitionToSecond(){
		transitionToSecond = false;
	}

	void Awake(){
		DontDestroyOnLoad(gameObject);
	}

	IEnumerator Start(){
		logo.SetActive(true);
		yield return new WaitForSeconds(logoTime);
		if(transitionToSecond){
			LoadingScreen.LoadScene(secondScene);
		}
		Destroy(gameObject);
	}
}
