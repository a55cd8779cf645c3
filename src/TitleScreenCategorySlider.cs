/*
 * Holds a pivot transform; its mouse-down handler does nothing.
 */
using UnityEngine;

public class TitleScreenCategorySlider : MonoBehaviour {
	public Transform pivotTransform;

	void OnMouseDown(){
		
	}
}
