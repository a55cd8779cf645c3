/*
 * Holds a Toggle reference; its per-frame Update does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleIsOn : MonoBehaviour{
	
	public Toggle toggleObject;
	void Update(){
	}
	
}
