/*
 * One-shot trigger that switches the hero's camera angle when the hero comes within activation
 * distance.
 */
using UnityEngine;

public class RunnerCameraChangeOnEnable : MonoBehaviour
{
	private void Update()
	{
		// Example: if the hero is at z 50 and the distance is 30, this fires once the object's z
		// is 80 or less; the component then disables itself.
		if (!this.forceActivate && RunnerHero.current.transform.position.z + RunnerEnemy.distanceActivation < base.transform.position.z)
		{
			return;
		}
		base.enabled = false;
		RunnerHero.current.ChangeCamera(this.cameraAngle);
	}

	public bool forceActivate;

	public CameraState cameraAngle = CameraState.Default;
}
