/*
 * Locks the object's world rotation to the one it had at Awake, overwriting any change every
 * frame.
 */
using UnityEngine;

public class AlwaysUseSameRotation : MonoBehaviour
{
	private Quaternion originalRotation = Quaternion.identity;

	private void Awake()
	{
		this.originalRotation = this.transform.rotation;
	}

	private void Update()
	{
		this.transform.rotation = this.originalRotation;
	}
}
