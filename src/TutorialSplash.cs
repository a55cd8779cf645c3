/*
 * Freezes the game during a splash by forcing timeScale to zero every frame and hiding the HUD
 * pivot. EndSplash brings back the HUD and the normal time scale, clears the static instance,
 * optionally teleports the hero, and destroys the splash object.
 */
using UnityEngine;

public class TutorialSplash : MonoBehaviour {
	
	float canEndSplash = -1f;
	public Canvas canvas;
	public static TutorialSplash current;
	public bool teleportToTurn;
	
	public TutorialSplash(){
		current = this;
	}
	
	// Use this for initialization
	void Awake () {
		Update();
		RunnerHero.current.hudSystem.pivot.gameObject.SetActive( false );
	}
	
	// Update is called once per frame
	void Update () {
		if( canEndSplash < 0f )
			canEndSplash = Time.realtimeSinceStartup + 3f;
		Time.timeScale = 0f;
	}
	
	public void EndSplash(){
		if( canEndSplash < 0f )
			canEndSplash = Time.realtimeSinceStartup + 3f;
		RunnerHero.current.hudSystem.pivot.gameObject.SetActive( true );
		RunnerHero.current.ResetTimeScale();
		current = null;
		if(teleportToTurn)
			RunnerHero.current.TeleportToPivot( 1 );
		Destroy( gameObject );
	}
}
