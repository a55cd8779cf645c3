/*
 * An empty MonoBehaviour with only a default constructor and no behavior.
 */
using UnityEngine;

public class ScrollButton : MonoBehaviour {
	
	public ScrollButton()
	{
	}
}
