/*
 * Each frame, moves the renderer material's main texture offset in positive x and y, with x moving
 * 1.1 times as fast.
 */
using UnityEngine;

public class CloudSky : MonoBehaviour {

	
	private Vector2 offset = Vector3.zero;
	
	void Update () {
		offset.y += Time.deltaTime * 0.3f;
		offset.x += Time.deltaTime * 0.3f * 1.1f;
		
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex",offset); 
	}
}
