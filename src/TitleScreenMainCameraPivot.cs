/*
 * Moves the title-screen camera toward the pivot chosen in ChangePivot, easing position and
 * rotation each frame. The static current is set in the constructor, so it refers to the most
 * recently constructed instance. Choosing a pivot also reverts any character change on the title
 * screen and restarts the transition timer that drives isMoving.
 */
using UnityEngine;

public class TitleScreenMainCameraPivot : MonoBehaviour {
	public static TitleScreenMainCameraPivot current;
	
	public int currentId = 3;
	public TitleScreenPivot currentPivot;
	public bool isMoving;
	
	bool fromDiorama;
	
	public TitleScreenMainCameraPivot(){
		current = this;
	}

	public void ChangePivot(int id,TitleScreenPivot pivot){
		// Choosing the pivot already in use does nothing, so the timer and the character are left
		// alone.
		if(currentPivot == pivot){
			return;
		}
		fromDiorama = false;
		currentPivot = pivot;
		currentId = id;
		
		TitleScreen.current.RevertCharacterChange();
		
		transitionTime = 0;
		
		originalRotation = transform.rotation;
	}
	
	Quaternion originalRotation;
	float transitionTime;
	
	void Update(){
		if(currentPivot != null){
			
			float lerpTime = 10;
			
			if(fromDiorama){
				lerpTime = 10000;
			}
			
			// The timer gains 3.5 per second, so it reaches 0.5 after about 0.14 seconds. isMoving
			// stays true from then until the next ChangePivot resets the timer.
			transitionTime += Time.deltaTime * 3.5f;
		
			// Lerp with deltaTime times 10 closes about a sixth of the gap per frame at 60 fps.
			// The camera approaches the pivot gradually and does not snap.
			transform.localPosition = Vector3.Lerp(transform.localPosition,currentPivot.position,Time.deltaTime * lerpTime);

			transform.localRotation = Quaternion.Lerp(transform.localRotation,Quaternion.Euler(currentPivot.rotation),Time.deltaTime * lerpTime);
			
			if(transitionTime >= 0.5f){
				isMoving = true;
			}else{	
				isMoving = false;
			}
		}
	}
}
