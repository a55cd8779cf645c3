using UnityEngine;

public class SpawnObjectOnDeath : MonoBehaviour
{
		public Transform deathObject;
		public bool activateAfterSpawn = false;
	
		void OnDisable ()
		{
				// Skipped when only this component is disabled, since enabled is then false.
				if(enabled)
				{
						Transform test = (Transform)Instantiate (deathObject);
						test.transform.position = transform.position;
						if (activateAfterSpawn)
								test.gameObject.SetActive(true);
				}
		}
}
