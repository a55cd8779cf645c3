/*
 * Plain data: a local position and Euler angles that the camera pivot eases toward.
 */
using UnityEngine;

public class TitleScreenPivot : MonoBehaviour {
	
	public Vector3 position;
	public Vector3 rotation;
	
}
