/*
 * Shows this camera object for a span of real time and turns the hero's main camera off until
 * Update sees the span end.
 */
using UnityEngine;

public class CinematicCamera : MonoBehaviour {

	private float enableTill;

	public bool Running(){
		return gameObject.activeSelf;
	}
	public void Activate(float duration){
		// The deadline uses real time, so Time.timeScale does not change the span.
		enableTill = Time.realtimeSinceStartup + duration;
		gameObject.SetActive(true);
		RunnerHero.current.GetMainCamera().enabled = false;
	}

	void Update () {
		if(Time.realtimeSinceStartup > enableTill){
			gameObject.SetActive(false);
			RunnerHero.current.GetMainCamera().enabled = true;
		}
	}
}
