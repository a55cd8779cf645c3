/*
 * Moves a runner enemy by copying the motion of this object. Each frame it takes the change in
 * this transform's local position, scales the forward part by an eased speed factor, and applies
 * the result to the enemy with Translate or, when a Rigidbody is in use, with MovePosition.
 * SlowDown eases that factor toward zero, and ResetVariables restores it.
 */
using UnityEngine;

public class EnemyPatternSystem : MonoBehaviour {
	public RunnerEnemy runnerEnemy;
	public float speedZ = 1;
	float speedZCurrent = 1;
	bool flipxOnRandom;
	float moveLane;
	bool slowDown;
	public bool moveRotation = true;
	Vector3 lastPosition = Vector3.zero;
	bool noLastPosition = true;
	
	public void SlowDown(){
		slowDown = true;
	}
	
	public void ResetVariables(){
		slowDown = false;
		lastPosition = Vector3.zero;
		noLastPosition = true;
		flipxOnRandom = false;
		moveLane = 0;
		speedZCurrent = speedZ;
	}

	/// <summary>
	/// Moves the enemy by this object's local position and records that position, so the next
	/// Update measures its step from here.
	/// </summary>
	public void ForceTeleport(){
		lastPosition = transform.localPosition;
		runnerEnemy.transform.Translate(lastPosition);
	}

	public void AvoidLane(){
	}
	
	public void MoveIncrement(int direction){
	}

	void Update(){
		if(RunnerHero.DebugMode && Input.GetKeyDown(KeyCode.X)){
			MoveIncrement(1);
		}
		if(RunnerHero.DebugMode && Input.GetKeyDown(KeyCode.Z)){
			MoveIncrement(-1);
		}
		if(runnerEnemy.isDying){
			return;
		}
		if(Time.timeScale <= 0.01f){
			return;
		}
		if(slowDown){
			// In a backward scene the slowdown is gentle and ends below 0.5, after which the
			// factor eases back toward speedZ; in other scenes it keeps easing toward zero.
			if(RunnerHero.current.BackwardScene()){
				speedZCurrent = Mathf.Lerp (speedZCurrent, 0, Time.deltaTime * 0.5f);
				if(speedZCurrent < 0.5f){
					slowDown = false;
				}
			}else{
				speedZCurrent = Mathf.Lerp (speedZCurrent, 0, Time.deltaTime * 5f);
			}
		}else{
			speedZCurrent = Mathf.Lerp (speedZCurrent, speedZ, Time.deltaTime * 10f);
		}
		if(runnerEnemy.stopRunning || runnerEnemy.hitStun || runnerEnemy.enemyWinPose || runnerEnemy.isDying){
			if(!runnerEnemy.pitfallZone){
				runnerEnemy.SetMecanimLocomotion(0,0);
				runnerEnemy.GetComponent<Animation>().Stop();
				return;
			}
		}
		// Once the animation stops, the next frame takes a fresh reference position, so a restart
		// does not turn into one large step.
		if(!runnerEnemy.GetComponent<Animation>().isPlaying){
			noLastPosition = true;
			if(!runnerEnemy.patternAfterPrepareCurrent){
				runnerEnemy.GetComponent<Animation>().Play();
			}
		}
		if(noLastPosition){
			lastPosition = transform.localPosition;
			noLastPosition = false;
		}else{
			Vector3 step = transform.localPosition - lastPosition;
			lastPosition = transform.localPosition;
			// A jump of more than 20 units is treated as a reset and is not applied.
			if(step.magnitude > 20){
				return;
			}
			if(RunnerHero.current.BackwardScene()){
				// In a backward scene the forward step grows with game speed: a speed value of 0.5
				// scales it by 1.8.
				step.z *= (1f+RunnerHero.current.GetSpeedValue())*1.2f;
				if(speedZCurrent < speedZ){
					step.z *= speedZCurrent;
				}
			}else{
				step.z *= speedZCurrent;
			}
				if(moveLane < 0 || moveLane > 0){
					// Each frame moves a share of the remaining lane offset sideways, and the
					// offset snaps to zero once it is within 0.1.
					float amount = Mathf.Lerp (0, moveLane, Time.deltaTime*5f);
					moveLane -= amount;
					if(moveLane < 0){
						step.x += amount;
						if(moveLane > -0.1f){
							moveLane = 0;
						}
					}
					if(moveLane > 0){
						step.x += amount;
						if(moveLane < 0.1f){
							moveLane = 0;
						}
					}
				}
			try{
				runnerEnemy.SetMecanimLocomotion(step.x*10, step.z*100);
				if(step != Vector3.zero){
					if(runnerEnemy.GetComponent<Rigidbody>() == null || !runnerEnemy.rigidBodyOn){
						runnerEnemy.transform.Translate(step);
					}else{
						Vector3 rigidbodyStep = Vector3.zero;
						if(step.y > 0){
							float stepY = step.y;
							step.y = 0;
							// Turns the step from the enemy's local frame into world space, with
							// any upward part tripled.
							rigidbodyStep = runnerEnemy.transform.rotation * step + Vector3.up * stepY * 3;
							runnerEnemy.GetComponent<Rigidbody>().useGravity = true;
						}else{
							step.y = 0;
							rigidbodyStep = runnerEnemy.transform.rotation * step;
							runnerEnemy.GetComponent<Rigidbody>().useGravity = true;
						}
						if(runnerEnemy){
							// A negative vertical step is clamped to zero before MovePosition is
							// called.
							if(rigidbodyStep.y < 0){
								rigidbodyStep.y = 0f;
							}
							runnerEnemy.GetComponent<Rigidbody>().MovePosition(runnerEnemy.transform.position + rigidbodyStep);
						}
						step.y = 0;
					}
					if(moveRotation && runnerEnemy){
						runnerEnemy.playerModel.transform.localRotation = Quaternion.LookRotation(step);
					}
				}
			}catch (UnassignedReferenceException){}
		}
	}
}
