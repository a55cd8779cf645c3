/*
 * Opens a fixed social page in the browser when this object's collider is clicked.
 */
using UnityEngine;

public class VisitFacebookButton : MonoBehaviour {
	
	void OnMouseDown(){
		Application.OpenURL("https://fb.me/");
	}
}
