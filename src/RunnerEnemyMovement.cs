/*
 * Each frame, moves the object along its own forward axis at moveSpeed units per second, scaled by
 * frame time.
 */
using UnityEngine;


public class RunnerEnemyMovement : MonoBehaviour
{
	public float moveSpeed = 30;
	public float stayInADistance;
	
	void Update ()
	{
		if (moveSpeed != 0)
		{
			transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
		}
	}
}
