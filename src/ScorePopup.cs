/*
 * Turns a popup to face the first camera each frame and lifts it upward at a decaying speed until
 * it is destroyed 0.2 seconds after Start.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ScorePopup : MonoBehaviour {
	float lastFrameTime;
	float speed = 20;
	// Use this for initialization
	void Start () {
		Destroy(gameObject, 0.2f);
		transform.rotation = Camera.allCameras[0].transform.rotation;
		transform.Translate(Camera.allCameras[0].transform.rotation * new Vector3(0,2,0));
		lastFrameTime = Time.realtimeSinceStartup;
	}
	
	IEnumerator BumpText()
	{
		while(true)
		{
			yield return 0;
		}
	}

	// Update is called once per frame
	void Update () {
		transform.rotation = Camera.allCameras[0].transform.rotation;
		
		if(speed > 0)
		{
			transform.Translate(transform.up * speed * 2.2f * (Time.realtimeSinceStartup - lastFrameTime));
			// Speed falls by 100 per real second, so starting from 20 it reaches zero after about
			// 0.2 s, when Destroy removes the object.
			speed -= (Time.realtimeSinceStartup - lastFrameTime) * 100;
		}
		lastFrameTime = Time.realtimeSinceStartup;
	}
}
