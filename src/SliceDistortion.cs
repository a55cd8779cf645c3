/*
 * Animates a two-material slice effect. On enable it resets the shader offsets and transparency
 * and picks a random slice angle. Each frame it pushes the two materials apart in opposite
 * directions along that angle, then fades them.
 */
using UnityEngine;

public class SliceDistortion : MonoBehaviour
{
		private float lastUpdate = 0;
		private float rotZ = 0;
		private float offset = 0.01f;
		private float speed = 1;
	
		void OnEnable ()
		{
				speed = 3;
				lastUpdate = Time.realtimeSinceStartup;
				offset = 0.01f;
				GetComponent<Renderer> ().materials [0].SetFloat ("offsetx", 0);
				GetComponent<Renderer> ().materials [1].SetFloat ("offsetx", 0);
		
				GetComponent<Renderer> ().materials [0].SetFloat ("offsety", 0);
				GetComponent<Renderer> ().materials [1].SetFloat ("offsety", 0);
		
				GetComponent<Renderer> ().materials [0].SetFloat ("transparency", 0);
				GetComponent<Renderer> ().materials [1].SetFloat ("transparency", 0);

				rotZ = 0;
				// Integer Range gives an angle of -90 to 89 degrees about z.
				rotZ = Random.Range (-90, 90);
				transform.rotation = Quaternion.Euler (transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, rotZ);
		}

		void Update ()
		{
				float deltaTime = Time.realtimeSinceStartup - lastUpdate;
		
				// Speed starts at 3 and falls by 3 per second, so the offset grows for about one
				// second.
				offset += speed * 0.1f * deltaTime;
		
				Vector3 dir = Vector3.zero;
				dir.z = Mathf.Sin (Mathf.Deg2Rad * rotZ);
				dir.x = Mathf.Cos (Mathf.Deg2Rad * rotZ);
		
				if (dir.z > 1) {
						dir.z = 0;
				}
				if (dir.x > 1) {
						dir.x = 0;
				}
				dir.x *= offset;
				dir.z *= offset;
		
		
				GetComponent<Renderer> ().materials [0].SetFloat ("offsetx", dir.x);
				GetComponent<Renderer> ().materials [1].SetFloat ("offsetx", -dir.x);
		
				GetComponent<Renderer> ().materials [0].SetFloat ("offsety", dir.z);
				GetComponent<Renderer> ().materials [1].SetFloat ("offsety", -dir.z);
		
				// Fading starts only once speed drops below 0.2, so transparency begins near 0.8
				// and rises as speed goes negative.
				if (speed < 0.2f) {
						GetComponent<Renderer> ().materials [0].SetFloat ("transparency", 1 - speed);
						GetComponent<Renderer> ().materials [1].SetFloat ("transparency", 1 - speed);
				}
		
				speed -= deltaTime * 3;
		
				lastUpdate = Time.realtimeSinceStartup;
		}
}
