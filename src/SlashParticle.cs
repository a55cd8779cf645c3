/*
 * Restarts its animation from the beginning whenever enabled and deactivates its parent once the
 * animation stops playing.
 */
using UnityEngine;

public class SlashParticle : MonoBehaviour
{
		void OnEnable ()
		{
				GetComponent<Animation> ().Stop ();
				GetComponent<Animation> ().Play ();
		}

		void Update ()
		{
				if (!GetComponent<Animation> ().isPlaying)
						transform.parent.gameObject.SetActive (false);
		}
}
