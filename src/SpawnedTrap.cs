/*
 * Destroys the trap when RunnerHero.current.BackwardScene() is true or its GetTransformPoint z
 * drops below DestroySpawnDistance().
 */
using UnityEngine;

public class SpawnedTrap : MonoBehaviour
{
	// Update is called once per frame
	void Update ()
	{
				if (RunnerHero.current.BackwardScene ()) {
						Destroy (gameObject);
						return;
				}

				if (RunnerHero.current.GetTransformPoint (transform.position).z < RunnerHero.DestroySpawnDistance ())
						Destroy (gameObject);
	}
}
