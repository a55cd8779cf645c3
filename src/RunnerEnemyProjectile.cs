/*
 * Flies forward at MovementSpeed units per second and is destroyed three seconds after Start.
 */
using UnityEngine;

public class RunnerEnemyProjectile : MonoBehaviour {
	public float MovementSpeed = 30f;

	private void Start(){
		Destroy (gameObject, 3f);
	}

	private void Update(){
		transform.Translate (Vector3.forward * MovementSpeed * Time.deltaTime);
	}
}
