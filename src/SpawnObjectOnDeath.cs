/*
 * Spawns a copy of deathObject at this position when the GameObject is deactivated, and optionally
 * activates the copy.
 */
using UnityEngine;

public class SpawnObjectOnDeath : MonoBehaviour
{
		public Transform deathObject;
		public bool activateAfterSpawn = false;
	
		void OnDisable ()
		{
				if(enabled)
				{
						Transform spawned = Instantiate (deathObject);
						spawned.transform.position = transform.position;
						if (activateAfterSpawn)
								spawned.gameObject.SetActive(true);
				}
		}
}
