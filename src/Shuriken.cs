/*
 * Flies a projectile toward a target while spinning its mesh. On reaching or hitting an enemy, it
 * kills that enemy, plays hit sounds, triggers an impact through RunnerHero.current, and
 * deactivates itself and its trail. It starts inactive in Awake. OnEnable re-enables the trail and
 * randomizes the spin, and Update homes and moves it each frame.
 */
using UnityEngine;

public class Shuriken : MonoBehaviour
{
		public Transform shurikenMesh;
		public Transform target;
		public ScarfSystem trailParticle;
		public AudioClip shurikenHit;
	
		private float speed = 400f;
		private Vector3 rotateSpeed = new Vector3 (500, 100, 0);

		private void KillMe ()
		{
				trailParticle.gameObject.SetActive (false);
				gameObject.SetActive (false);
		}

		void Awake ()
		{
				gameObject.SetActive (false);
		}

		private void KillTarget ()
		{
				KillTarget (target);
		}

		/// <summary>
		/// Any null reference here deactivates the shuriken instead of propagating the exception.
		/// </summary>
		private void KillTarget (Transform hitTarget)
		{
				try {
						RunnerEnemy enemy = hitTarget.transform.GetComponentInParent<RunnerEnemy> ();
			
						if (enemy == null) {
								KillMe ();
								return;
						}
						enemy.KillMe (true);

						RunnerHero.current.PlaySound3DClip (shurikenHit, transform);
						RunnerHero.current.PlaySound3DClip (RunnerHero.current.playerModel.soundLibrary.hitConfirm [0], transform);
						KillMe ();
			
						if (enemy.shadowObject != null)
								RunnerHero.current.ImpactObject (transform, enemy.shadowObject.position, true, true);
						else
								RunnerHero.current.ImpactObject (enemy.transform, enemy.transform.position, true, true);
				} catch (System.NullReferenceException) {
						KillMe ();
				}
		}
	
	
		void OnCollisionEnter (Collision hit)
		{
				if (hit.transform.tag == "Enemy") {
						KillTarget (hit.transform);
						return;
				}
		}

	
		private void UpdateSpeed ()
		{
		}

		void OnEnable ()
		{
				trailParticle.gameObject.SetActive (true);
				// Spin is 100–199 degrees per second about y and 1000–2999 about z; integer
				// Random.Range excludes the upper bound, and each sign flips with even odds.
				rotateSpeed = new Vector3 (0, Random.Range (100, 200), Random.Range (1000, 3000));
				if (Random.Range (0, 2) == 0)
						rotateSpeed.y = -rotateSpeed.y;
				if (Random.Range (0, 2) == 0)
						rotateSpeed.z = -rotateSpeed.z;
		
				if (shurikenMesh != null) 
						shurikenMesh.transform.localRotation = Quaternion.Euler (90,0,0);
		}

		private void UpdateRotation ()
		{
				if (shurikenMesh != null)
						shurikenMesh.transform.Rotate (rotateSpeed * Time.deltaTime, Space.Self);
		}
	
		void Update ()
		{
				UpdateRotation ();

				if (target != null)
						transform.LookAt (target.position + target.rotation * new Vector3 (0, 1, 0));

		
				Vector3 dir = Vector3.zero;

		
				dir = transform.rotation * Vector3.forward * speed * 0.4f * Time.deltaTime;
		
				if (target != null) {
						// Snaps to the target once it is within this frame's step plus 2 units, so
						// a large step cannot overshoot; at speed 400 the step is 160 units per
						// second.
						if ((transform.position - target.position).magnitude < dir.magnitude + 2) {
								GetComponent<Rigidbody> ().MovePosition (target.position);
								KillTarget ();
						}
				}

		
				transform.position = transform.position + dir;
				GetComponent<Rigidbody> ().MovePosition (transform.position);
		
				UpdateSpeed ();
		}
}
