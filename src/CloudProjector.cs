/*
 * Each frame, moves the projector material's main texture offset in negative x and y, with x
 * moving 1.1 times as fast as y.
 */
using UnityEngine;

public class CloudProjector : MonoBehaviour {

	private Vector2 offset = Vector3.zero;

	void Update () {
		offset.y -= Time.deltaTime * 0.3f;
		offset.x -= Time.deltaTime * 0.3f * 1.1f;

		gameObject.GetComponent<Projector>().material.SetTextureOffset("_MainTex",offset); 
	}
}
