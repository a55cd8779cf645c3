/*
 * Exposes the most recently constructed instance statically, along with an ordered transform
 * array.
 */
using UnityEngine;

public class TutorialSpawnersQueue : MonoBehaviour {
	
	public static TutorialSpawnersQueue current;
	
	public Transform[] tutorialQueue;

	public TutorialSpawnersQueue(){
		current = this;
	}
}
