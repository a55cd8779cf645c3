/*
 * Keeps this object under followXZ by copying its world x and z each frame, and can then zero its
 * local x.
 */
using UnityEngine;

public class FakeShadow : MonoBehaviour
{
	public bool removeLocalX;
	public Transform followXZ;

	private void Update()
	{
		this.transform.position = new Vector3(this.followXZ.position.x, this.transform.position.y, this.followXZ.position.z);
		if (!this.removeLocalX)
			return;
		this.transform.localPosition = new Vector3(0.0f, this.transform.localPosition.y, this.transform.localPosition.z);
	}
}
