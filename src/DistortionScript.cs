/*
 * Each frame, moves the renderer material's main texture offset by plus deltaTime in x and minus
 * deltaTime in y.
 */
using UnityEngine;

public class DistortionScript : MonoBehaviour {

	void Update () {
		GetComponent<Renderer>().material.mainTextureOffset = 
			new Vector2(GetComponent<Renderer>().material.mainTextureOffset.x + Time.deltaTime,
			            GetComponent<Renderer>().material.mainTextureOffset.y - Time.deltaTime);
	}
}
