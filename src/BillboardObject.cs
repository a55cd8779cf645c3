/*
 * Copies the first camera's rotation onto this object when it is enabled and every frame, and does
 * nothing while no camera exists.
 */
using UnityEngine;

public class BillboardObject : MonoBehaviour
{
	public BillboardObject()
	{
	}

	private void OnEnable()
	{
		if (Camera.allCameras.Length <= 0)
			return;
		this.transform.rotation = Camera.allCameras[0].transform.rotation;
	}

	private void Update()
	{
		if (Camera.allCameras.Length <= 0)
			return;
		this.transform.rotation = Camera.allCameras[0].transform.rotation;
	}
}
