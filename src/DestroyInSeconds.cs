/*
 * After seconds, it can finish the linked tutorial: it marks tutorials skipped, ends the move
 * list's tutorial and resets the camera. It then destroys its object after a second delay of the
 * same length.
 */
using UnityEngine;
using System.Collections;

public class DestroyInSeconds : MonoBehaviour {

    public TutorialObject tutorialParent;
	public float seconds = 4;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(DestroyTimer()); 
	}
    IEnumerator DestroyTimer()
    {
        yield return new WaitForSeconds(seconds);
        // Without a tutorialParent, the object is only destroyed.
        if (tutorialParent != null)
        {
            tutorialParent.FinishTutorial();
            TutorialObject.tutorialSkip = true;
            RunnerHero.current.moveList.EndTutorial();
            RunnerHero.current.ChangeCamera(CameraState.Default);
        }
        // The destroy is delayed again, so with seconds at 4 the object lives about 8 seconds.
        Destroy(gameObject,seconds);
    }
}
