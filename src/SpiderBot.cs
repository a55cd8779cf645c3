/*
 * Paces along its forward axis: it steps back 30 units on enable, walks forward to local z 0, then
 * retreats at 1.5 times its speed to a random depth before walking forward again.
 */
using UnityEngine;

public class SpiderBot : MonoBehaviour {
	float moveSpeed = 10;
	float length = 10;
	bool runForward = true;

	private void OnEnable(){
		transform.Translate(Vector3.forward * -30f);
	}

	void RandomSpeed(){
		// With int arguments, Random.Range excludes the maximum, so the speed is 8 or 9 and the
		// length is from 10 to 19.
		moveSpeed = Random.Range(8,10);
		length = Random.Range(10,20);
	}

	private void Update(){
		if(!runForward){
			transform.Translate(Vector3.forward * -moveSpeed * 1.5f * Time.deltaTime);
		}else{
			transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
		}
		if(runForward){
			if(transform.localPosition.z >= 0){
				runForward = false;
				RandomSpeed();
			}
		}else{
			if(transform.localPosition.z < -length){
				runForward = true;
				RandomSpeed();
			}
		}
	}
}
