/*
 * Billboard sprite that copies the first camera's rotation each frame and destroys itself or its
 * parent once the scene runs backward or it falls behind the hero.
 */
using UnityEngine;

public class PlatformObject : MonoBehaviour
{
	private void Update()
	{
		base.transform.rotation = Camera.allCameras[0].transform.rotation;
		if (RunnerHero.current.BackwardScene())
		{
			Object.Destroy(base.gameObject);
			return;
		}
		// The position is measured in the hero's local space, so z is distance ahead of or behind
		// the hero.
		if (RunnerHero.current.GetTransformPoint(base.transform.position).z < RunnerHero.DestroySpawnDistance())
		{
			Object.Destroy(base.transform.parent.gameObject);
		}
	}

	public PlatformState platformState;

	public bool pitfall;
}
