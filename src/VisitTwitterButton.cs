/*
 * Opens a fixed social page in the browser when this object's collider is clicked.
 */
using UnityEngine;

public class VisitTwitterButton : MonoBehaviour {
	
	void OnMouseDown(){
		Application.OpenURL("https://twitter.com/");
	}
}
