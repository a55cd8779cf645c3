/*
 * Resets world rotation every frame, so parent rotation never turns the skybox.
 */
using UnityEngine;

public class NinjaSkybox : MonoBehaviour
{
	private void Update()
	{
		base.transform.rotation = Quaternion.identity;
	}
}
