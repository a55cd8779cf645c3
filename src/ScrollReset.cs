/*
 * Each enable jumps the ScrollRect to its top, which is vertical normalized position 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollReset : MonoBehaviour {
	
	public ScrollRect scroll;
	
	public ScrollReset(){}
	
	void OnEnable()
	{
		scroll.verticalNormalizedPosition = 1;
	}
}
