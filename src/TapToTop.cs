/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class TapToTop : MonoBehaviour {
	
	
	public TapToTop () {
		
	}

	void Start()
	{
	}

	void Update()
	{
	}
}
