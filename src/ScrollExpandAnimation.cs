/*
 * Holds a RectTransform reference and animation state fields but defines no behavior.
 */
using UnityEngine;

public class ScrollExpandAnimation : MonoBehaviour {
	
	public RectTransform ScrollObject;
	private Vector2 originalVector;
	private Vector2 scrollVectorOff;
	private bool animate = false;
	
	public ScrollExpandAnimation () {
		
	}
}
