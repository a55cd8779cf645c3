/*
 * Start and Update are empty; this component adds no behaviour.
 */
using UnityEngine;

public class ToShrineAnimation : MonoBehaviour {
	
	void Start(){
		
	}
	
	void Update(){
	}
	
}
